using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): puts a property-grid row under its category.</summary>
	internal static class WindowContext
	{
		internal static void UpdateDirectory(PGItem item, string categoryId)
		{
			item.CategoryId = categoryId;
		}
	}
}
