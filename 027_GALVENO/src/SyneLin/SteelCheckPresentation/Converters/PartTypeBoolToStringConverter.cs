/*
 * Maps a bound boolean to a part-type label for display: true gives "ColdFormed", false gives
 * "HotRolled", and null or any non-bool gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SyneLin.SteelCheckPresentation.Converters
{
	[ValueConversion(typeof(bool), typeof(string))]
	public class PartTypeBoolToStringConverter : IValueConverter
	{
		public PartTypeBoolToStringConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string result = string.Empty;

			if (value is bool)
			{
				if ((bool)value)
				{
					result = "ColdFormed";
				}
				else
				{
					result = "HotRolled";
				}
			}

			return result;
		}

		/// <summary>
		/// Conversion back always throws, so only one-way bindings may use this converter.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
