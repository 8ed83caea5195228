using System.Windows.Controls;

namespace GALVENO.BrileRex
{
	/// <summary>
	/// The grid the buckling length dialog lays its tables out on: a header row, two rows per node
	/// and a column per value, each cell a bordered text, check box or combo box.
	/// </summary>
	public class PropertyGrid : Grid
	{
	}
}
