/*
 * Turns a zero-based index into the one-based label shown in a cell: 0 becomes "1", 4 becomes "5",
 * and -1 or lower becomes an empty string. ConvertBack returns DependencyProperty.UnsetValue, so
 * the binding only displays.
 */
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    class CoverCompEdgeConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int num = (int)value + 1;
            if (num > 0)
                return num.ToString();
            else
                return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
