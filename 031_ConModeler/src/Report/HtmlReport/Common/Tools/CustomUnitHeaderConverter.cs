/*
 * One-way value converter that ignores its input and returns the unit text given to its
 * constructor; the cost report uses it to supply fixed unit header strings. Converting back throws
 * NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace ConModeler.Report.HtmlReport.Common.Tools
{
    public class CustomUnitHeaderConverter : IValueConverter
    {
        private string customUnit;

        public CustomUnitHeaderConverter(string customUnit)
        {
            this.customUnit = customUnit;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return customUnit;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
