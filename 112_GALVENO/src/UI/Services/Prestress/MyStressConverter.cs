/*
 * Wraps StressConverter for stress values that may be missing or undefined. Null and strings
 * convert to null, negative infinity converts to "?", and any other value goes to StressConverter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using CI.Common.UnitConverters;

namespace GALVENO.UI.Services.Prestress
{
	internal class MyStressConverter : IValueConverter
	{
		private StressConverter converter;

		public MyStressConverter()
		{
			converter = new StressConverter();
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			if (value is string)
			{
				return null;
			}
			// The unboxing cast needs a boxed double; an int or float value throws
			// InvalidCastException here.
			if (double.IsNegativeInfinity((double)value))
			{
				return "?";
			}
			return converter.Convert(value, targetType, parameter, culture);
		}

		/// <summary>
		/// Delegates without the special cases, so "?" is passed on to StressConverter unchanged.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return converter.ConvertBack(value, targetType, parameter, culture);
		}
	}
}
