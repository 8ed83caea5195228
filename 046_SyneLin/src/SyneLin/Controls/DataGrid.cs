using System.Windows.Controls;

namespace SyneLin.Controls
{
	/// <summary>
	/// The programs' data grid. Under UI tests (<see cref="DisableVirtualization"/>) it builds all its
	/// rows and columns, so that a test finds each cell.
	/// </summary>
	public class DataGrid : System.Windows.Controls.DataGrid
	{
		public DataGrid()
		{
			if (DisableVirtualization)
			{
				EnableRowVirtualization = false;
				EnableColumnVirtualization = false;
				VirtualizingPanel.SetIsVirtualizing(this, false);
			}
		}

		/// <summary>Gets or sets whether the grids created from now on build all their rows and columns.</summary>
		public static bool DisableVirtualization { get; set; }
	}
}
