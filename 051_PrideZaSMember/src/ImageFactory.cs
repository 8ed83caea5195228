using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets the unit of a property-grid row.</summary>
	internal static class ImageFactory
	{
		internal static void UpdateDirectory(PGItem item, IUnitData unit)
		{
			item.SetUnit(unit);
		}
	}
}
