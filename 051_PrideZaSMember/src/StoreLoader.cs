using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets the name a property-grid row shows.</summary>
	internal static class StoreLoader
	{
		internal static void UpdateDirectory(PGItem item, string displayName)
		{
			item.DisplayName = displayName;
		}
	}
}
