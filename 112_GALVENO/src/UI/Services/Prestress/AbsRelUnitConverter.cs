/*
 * Chooses a binding value from a boolean: when true, a new CoeffConverter; otherwise the converter
 * parameter is passed through unchanged. Converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace GALVENO.UI.Services.Prestress
{
    public class AbsRelUnitConverter : IValueConverter
    {
        public AbsRelUnitConverter()
        { }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws if value is not a boxed bool, including null.
            if ((bool)value)
            {
                return new CI.Common.UnitConverters.CoeffConverter();
            }
            return parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
