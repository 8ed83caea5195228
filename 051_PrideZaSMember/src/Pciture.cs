using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes the property-grid row of a 3D point.</summary>
	internal static class Pciture
	{
		internal static PGItem UpdateDirectory(string propertyName, object parent, IUnitData unit)
		{
			// What this stands for is in no file (no file holds a row of this kind).
			return null;
		}
	}
}
