using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): tells a property-grid category from a row.</summary>
	internal static class DiskCollection
	{
		internal static bool UpdateDirectory(IPropertyGridItem item)
		{
			return item is PGCategory;
		}
	}
}
