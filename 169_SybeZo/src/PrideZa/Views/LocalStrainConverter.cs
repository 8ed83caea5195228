/*
 * Formats a double fraction as a percent figure with two decimals, e.g. 0.01234 becomes "1.23";
 * conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PrideZa.Views
{
	public sealed class LocalStrainConverter : IValueConverter
	{
		private static IValueConverter instance;

		public static IValueConverter Instance
		{
			get
			{
				// Created lazily on first access and shared afterwards.
				return LocalStrainConverter.instance ?? (LocalStrainConverter.instance = new LocalStrainConverter());
			}
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a boxed double; other types fail the cast.
			double num = (double)value * 100.0;
			return num.ToString("0.00");
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
