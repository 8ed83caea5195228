/*
 * Returns Visibility.Visible when the bound value is a non-null sequence with at least one
 * non-null item. Otherwise it returns Collapsed, and it cannot convert back.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace DRDModeler.DRDPlugIn
{
	[ValueConversion(typeof(IEnumerable), typeof(Visibility))]
	public class AnyVisibilityConverter : IValueConverter
	{
		public AnyVisibilityConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var enumerable = value as IEnumerable;
			if (enumerable != null)
			{
				// OfType<object> lets LINQ run on a non-generic IEnumerable, and Any stops at the
				// first match. OfType also drops nulls, so a list of only nulls collapses.
				if (enumerable.OfType<object>().Any())
					return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
