using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes a plain property-grid row of a property.</summary>
	internal static class Line
	{
		internal static PGItem UpdateDirectory(string propertyName, object parent)
		{
			return new PGItem(propertyName, parent);
		}
	}
}
