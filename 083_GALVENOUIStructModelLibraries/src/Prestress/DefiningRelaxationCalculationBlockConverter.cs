/*
 * Turns a TypeOfRelaxationCalculation value into its localized label from the Resources class for
 * display in a WPF binding, one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Prestress;

namespace GALVENO.UI.StructModel.Libraries.Prestress
{
    /// <summary>
    /// The converter converts the enum for defining relaxation loses calculation
    /// </summary>
    [ValueConversion(typeof(DefiningRelaxationCalculationBlockConverter), typeof(String))]
    class DefiningRelaxationCalculationBlockConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast unboxes value, so null or a boxed value of another enum type throws here.
            switch ((TypeOfRelaxationCalculation)value)
            {
                case TypeOfRelaxationCalculation.ByTime:
                    return Properties.Resources.ByTime;
                case TypeOfRelaxationCalculation.Percentage:
                    return Properties.Resources.Percentage;
                // Any value other than ByTime or Percentage yields an empty string.
                default:
                    return String.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Turning a label back into the enum is not supported, so any call in that direction
            // throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
