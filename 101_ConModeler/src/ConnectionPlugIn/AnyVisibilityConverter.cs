/*
 * Shows or hides an element depending on whether a bound value is a sequence with at least one
 * item. Through Instance it offers one shared instance, created on first read, and converting back
 * is not supported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace ConModeler.ConnectionPlugIn
{
	[ValueConversion(typeof(IEnumerable), typeof(Visibility))]
	public class AnyVisibilityConverter : IValueConverter
	{
		private static IValueConverter instance;
		public static IValueConverter Instance
		{
			get
			{
				return instance ?? (instance = new AnyVisibilityConverter());
			}
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var val = value as IEnumerable;
			// Asking only for a first element means one item at most is enumerated, so long or
			// lazy sequences are never walked in full; null or any non-IEnumerable value gives
			// Collapsed.
			if (val != null && val.GetEnumerator().MoveNext())
			{
				return Visibility.Visible;
			}
			else
			{
				return Visibility.Collapsed;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
