using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.UI.Common.Converters
{
    /// <summary>
    /// Shows the element while the bound flags enum value holds the flag named by the parameter
    /// (a member name of the value's enum type); otherwise it is collapsed.
    /// </summary>
    [ValueConversion(typeof(Enum), typeof(Visibility))]
    public class EnumFlagToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Enum flags) || parameter == null)
                return Visibility.Collapsed;
            Enum flag = parameter as Enum ?? (Enum)Enum.Parse(value.GetType(), parameter.ToString());
            return flags.HasFlag(flag) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
