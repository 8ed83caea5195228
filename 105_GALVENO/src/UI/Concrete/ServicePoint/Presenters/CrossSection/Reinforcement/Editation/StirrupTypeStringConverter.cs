/*
 * Turns a stirrup type into localized display text for the UI, with one label per known type and
 * empty text otherwise. The conversion only goes one way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Displays stirrup type as string instead of enum
    /// </summary>
    class StirrupTypeStringConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts StirrupType to string
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed StirrupType, or the unboxing cast throws.
            StirrupType stirrupType = (StirrupType)value;
            switch (stirrupType)
            {
                case StirrupType.AroundBars:
                    return Resources.StirrupAroundBarType;
                case StirrupType.GeneralStirrup:
                    return Resources.GeneralStirrupType;
                case StirrupType.CssPoints:
                    return Resources.CssPointStirrupType;
                // A type with no case, such as one added later, displays as empty text.
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue makes the binding skip the write-back, so the source stirrup type is
            // never changed from the UI.
            return System.Windows.DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
