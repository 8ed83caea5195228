using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): shows or hides a property-grid row.</summary>
	internal static class GroupType
	{
		internal static void UpdateDirectory(IPropertyGridItem item, bool show)
		{
			item.Show = show;
		}
	}
}
