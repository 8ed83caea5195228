namespace GALVENO.UI.Common
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Checks a radio button when the bound value equals the button's own value (the converter
    /// parameter); checking the button gives its value back, unchecking it writes nothing.
    /// </summary>
    public class ValueToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isChecked && isChecked ? parameter : Binding.DoNothing;
        }
    }
}
