/*
 * HTML-encodes string values so that characters such as "<" or "&" in names display literally in
 * the report; null or non-string input gives an empty string, and converting back throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Web;
using System.Windows.Data;

namespace ConModeler.Report.HtmlReport
{
    public class SpecialCharactersConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                return HttpUtility.HtmlEncode(value as string);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
