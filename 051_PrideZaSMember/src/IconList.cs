using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes a property-grid category.</summary>
	internal static class IconList
	{
		internal static PGCategory UpdateDirectory(string categoryId)
		{
			return new PGCategory(categoryId);
		}
	}
}
