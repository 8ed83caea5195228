using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets the grid id of a property-grid category.</summary>
	internal static class DatabaseSet
	{
		internal static void UpdateDirectory(PGCategory category, string pgid)
		{
			category.PgId = pgid;
		}
	}
}
