/*
 * One-way binding converter that turns an integer severity into a brush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace DRDModeler.DRDPlugIn
{
    [ValueConversion(typeof(int), typeof(Brush))]
    public class SeverityColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values above 1 give red, and 1 or less gives orange: 2 gives red, 1 gives orange. A
            // non-int value makes the cast throw.
            if ((int)value > 1)
                return Brushes.Red;

            return Brushes.Orange;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
