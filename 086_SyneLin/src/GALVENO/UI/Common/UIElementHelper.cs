using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Helpers of a presenter's elements.
	/// </summary>
	public static class UIElementHelper
	{
		/// <summary>
		/// Enables (<paramref name="enable"/> true) or disables the elements whose binding of
		/// <paramref name="property"/> has one of <paramref name="boundProperties"/> as its path, and
		/// sets the other bound elements the other way. Elements without such a binding are left as
		/// they are.
		/// </summary>
		public static void EnableSelected<T>(this IEnumerable<T> elements, DependencyProperty property, IEnumerable<string> boundProperties, bool enable)
			where T : FrameworkElement
		{
			var selected = boundProperties?.ToList() ?? new List<string>();
			foreach (var element in elements)
			{
				var path = BindingOperations.GetBinding(element, property)?.Path?.Path;
				if (path == null)
				{
					continue;
				}

				element.IsEnabled = selected.Contains(path) ? enable : !enable;
			}
		}
	}
}
