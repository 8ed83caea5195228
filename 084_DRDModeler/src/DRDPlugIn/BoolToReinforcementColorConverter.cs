/*
 * Turns a bool into a brush: true gives red at alpha 90 of 255, and false gives fully transparent
 * black. ConvertBack throws, so bindings must be one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
namespace DRDModeler.DRDPlugIn
{
	public class BoolToReinforcementColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return ((bool)value) ? new SolidColorBrush(Color.FromArgb(90, byte.MaxValue, 0, 0)) : new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
