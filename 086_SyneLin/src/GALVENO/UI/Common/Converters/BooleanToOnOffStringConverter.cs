using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Common.Converters
{
    /// <summary>
    /// Shows a bool (a setting switched on or off) as the localized On or Off.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(string))]
    public class BooleanToOnOffStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool on))
                return null;
            return Properties.Resources.ResourceManager.GetString(on ? "On" : "Off", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value as string == Properties.Resources.ResourceManager.GetString("On", culture);
        }
    }
}
