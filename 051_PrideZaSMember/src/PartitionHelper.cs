using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets the grid id of a property-grid row.</summary>
	internal static class PartitionHelper
	{
		internal static void UpdateDirectory(PGItem item, string pgid)
		{
			item.PgId = pgid;
		}
	}
}
