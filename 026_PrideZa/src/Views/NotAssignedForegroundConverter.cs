/*
 * Value converter that returns a crimson brush when the value is null or its ToString text is
 * empty, and a black brush for anything else.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;


namespace PrideZa.Views
{
	public class NotAssignedForegroundConverter : System.Windows.Data.IValueConverter
	{
		public NotAssignedForegroundConverter()
		{
		}

		#region IValueConverter
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if ((value == null) || string.IsNullOrEmpty(value.ToString()))
			{
				return Brushes.Crimson;
			}
			return Brushes.Black;
		}

		/// <summary>
		/// Converting back always returns null rather than recovering the original value.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
		#endregion
	}
}
