using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets the tooltip of a property-grid row.</summary>
	internal static class DiskQueue
	{
		internal static void UpdateDirectory(PGItem item, string tooltip)
		{
			item.TooltipText = tooltip;
		}
	}
}
