/*
 * Returns whether the bound value is non-null, or whether it is null when the parameter is the
 * string "inverse"; conversion back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ConModeler.Main.Framework
{
	/// <summary>
	/// Converts object != null to <c>true</c> and object == null to <c>false</c>.
	/// </summary>
	public class NullObjectToBooleanConverter : IValueConverter
    {
        public NullObjectToBooleanConverter()
        { }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string s = parameter as string;
            // ToLower makes the check case-insensitive, so "Inverse" also flips the result; a
            // non-string parameter is ignored.
            if (s != null && s.ToLower() == "inverse")
            {
                return value == null;
            }

            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
