/*
 * Turns an enum value into Visibility for WPF bindings: Visible when the value equals the
 * parameter, Collapsed otherwise. ConvertBack always throws.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace ConModeler.ConnectionPlugIn
{
    [ValueConversion(typeof(Enum), typeof(Visibility))]
    public class EnumToVisibilityConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter,
            CultureInfo culture)
        {
            bool isVisible = false;
            if (parameter is string)
            {
                // A string parameter is parsed as a member name of the value's own enum type, so
                // value Flush with parameter "Flush" gives Visible. A name the enum does not
                // define makes Enum.Parse throw.
                isVisible = value.Equals(Enum.Parse(value.GetType(), (string)parameter));
            }
            else
            {
                isVisible = value.Equals(parameter);
            }
            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter,
                    CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
