using System.Windows.Controls;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Helpers of WPF's grid view columns.
	/// </summary>
	public static class GridViewHelper
	{
		/// <summary>
		/// Fits a column to its content again: a column set to its automatic width measures its
		/// cells only once, so it is given its present width and then set back to automatic.
		/// </summary>
		public static void ResizeGridViewColumn(GridViewColumn column)
		{
			if (column == null)
			{
				return;
			}

			if (double.IsNaN(column.Width))
			{
				column.Width = column.ActualWidth;
			}

			column.Width = double.NaN;
		}
	}
}
