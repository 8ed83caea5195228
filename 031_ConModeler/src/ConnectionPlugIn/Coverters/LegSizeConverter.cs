/*
 * Scales a leg size by 0.5·√2 between the binding source and the display, and leaves the unit
 * formatting and parsing to ThicknessUnitConverter.
 */
using CI.Common.UnitConverters;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ConModeler.ConnectionPlugIn.Coverters
{
	public class LegSizeConverter : IValueConverter
	{
		ThicknessUnitConverter conv = new ThicknessUnitConverter();

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A stored 5 is divided by about 0.7071 and shown as about 7.07, and the value must be
			// a boxed double.
			return conv.Convert((double)value / (0.5 * Math.Sqrt(2)), targetType, parameter, culture);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var result = conv.ConvertBack(value, targetType, parameter, culture);
			// UnsetValue is returned unchanged because the double cast below would throw on it.
			if (result == System.Windows.DependencyProperty.UnsetValue)
				return result;
			return (double)result * 0.5 * Math.Sqrt(2);
		}
	}
}
