using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Common.Converters
{
    /// <summary>
    /// Shows a bool (true when a limit is kept) as the localized OK, else as Warning: the limit is
    /// passed without the check failing.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(string))]
    public class BooleanToOkWarningStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool ok))
                return null;
            return Properties.Resources.ResourceManager.GetString(ok ? "OK" : "Warning", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value as string == Properties.Resources.ResourceManager.GetString("OK", culture);
        }
    }
}
