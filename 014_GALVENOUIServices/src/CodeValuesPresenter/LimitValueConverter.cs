/*
 * Provides one-way binding conversion that wraps a bound CodeValueDescription in a new
 * CodeLimitValueProvider.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.UI.Services;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    public class LimitValueConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as cast passes null when the value is not a CodeValueDescription.
            return new CodeLimitValueProvider(value as CodeValueDescription);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported.
            throw new NotSupportedException();
        }

        #endregion
    }
}
