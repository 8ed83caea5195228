using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Helpers of WPF's data grids.
	/// </summary>
	public static class DataGridHelper
	{
		/// <summary>
		/// The nearest element of type T above child in the visual tree (a cell's row or grid), or
		/// null where there is none.
		/// </summary>
		public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
		{
			DependencyObject parent = child is Visual ? VisualTreeHelper.GetParent(child) : LogicalTreeHelper.GetParent(child);
			while (parent != null && !(parent is T))
			{
				parent = parent is Visual ? VisualTreeHelper.GetParent(parent) : LogicalTreeHelper.GetParent(parent);
			}

			return parent as T;
		}
	}
}
