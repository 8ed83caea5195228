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

		/// <summary>Non-zero: the columns share the grid's width, so that it needs no horizontal scrolling.</summary>
		public int FitToScreen
		{
			get => ColumnWidth.IsStar ? 1 : 0;
			set => ColumnWidth = value != 0 ? new DataGridLength(1, DataGridLengthUnitType.Star) : DataGridLength.Auto;
		}

		/// <summary>Whether the columns offer a filter; the grids here have none, so it is only kept.</summary>
		public bool FilterEnabled { get; set; }

		/// <summary>The grid's <see cref="System.Windows.Controls.DataGrid.IsReadOnly"/>.</summary>
		public bool ReadOnly
		{
			get => IsReadOnly;
			set => IsReadOnly = value;
		}
	}
}
