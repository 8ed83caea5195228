using System;
using System.Globalization;
using System.Windows.Data;

namespace SyneLin.WsBase.Converters
{
    /// <summary>
    /// Shows a check's status (true when the check is satisfied) as the localized OK or Not OK.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(string))]
    public class CheckStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            return (bool)value
                ? Properties.Resources.ResourceManager.GetString("OK", culture)
                : Properties.Resources.ResourceManager.GetString("NotOK", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && (string)value == Properties.Resources.ResourceManager.GetString("OK", culture);
        }
    }
}
