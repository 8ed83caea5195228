// Stand-in for Telerik UI for WPF: true shows an element, false collapses it.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool b && b ? Visibility.Visible : Visibility.Collapsed;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => value is Visibility v && v == Visibility.Visible;
    }
}
