using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Common.Converters
{
    /// <summary>
    /// Shows a bool (true when a check or a detailing rule is satisfied) as the localized OK or Not OK.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(string))]
    public class BooleanToOkNotOKStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool ok))
                return null;
            return Properties.Resources.ResourceManager.GetString(ok ? "OK" : "NotOK", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value as string == Properties.Resources.ResourceManager.GetString("OK", culture);
        }
    }
}
