/*
 * Turns a TypeOfDefiningNumberOfUnits value into the localized label a WPF binding shows, by
 * reading the matching string property of the Resources class; the conversion runs in one
 * direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Prestress;

namespace GALVENO.UI.StructModel.Libraries.Prestress
{
    /// <summary>
    /// The converter converts the enum for defining unit number of the computational model
    /// </summary>
    [ValueConversion(typeof(TypeOfDefiningNumberOfUnits), typeof(global::System.String))]
    class DefiningNumberUnitsBlockConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing requires value to be a boxed TypeOfDefiningNumberOfUnits; null or another
            // type throws before any case is tested.
            switch ( (TypeOfDefiningNumberOfUnits)value)
            {
                case TypeOfDefiningNumberOfUnits.ByGroup:
                    return Properties.Resources.ByGroup;
                case TypeOfDefiningNumberOfUnits.ByStrand:
                    return Properties.Resources.ByStrand;
                case TypeOfDefiningNumberOfUnits.UserDefined:
                    return Properties.Resources.UserDefined;
                // Numeric values with no named member fall here and show as an empty label.
                default:
                    return String.Empty;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
