using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets whether a property-grid row can be edited.</summary>
	internal static class ActivatorQueue
	{
		internal static void UpdateDirectory(PGItem item, bool editable)
		{
			item.IsEditable = editable;
		}
	}
}
