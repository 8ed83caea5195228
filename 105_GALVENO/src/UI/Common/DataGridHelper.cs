using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Helpers of the data grids of the single check's editors.
	/// </summary>
	public static class DataGridHelper
	{
		/// <summary>
		/// Gets the nearest element of the given type among the visual parents of an element (a
		/// cell's grid or row); null where no parent is of that type.
		/// </summary>
		public static T FindVisualParent<T>(DependencyObject element) where T : DependencyObject
		{
			DependencyObject parent = element == null ? null : VisualTreeHelper.GetParent(element);
			while (parent != null && !(parent is T))
			{
				parent = VisualTreeHelper.GetParent(parent);
			}

			return parent as T;
		}
	}
}
