/*
 * Binding converter that maps one bool to the "Member" or "Beam" choice named by the converter
 * parameter. "Member" passes the value through, "Beam" negates it, and any other parameter gives
 * false. Both mappings are their own inverses, so ConvertBack applies the same rule.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// SliceGenerationConverter.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    class SliceGenerationConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// The value must be a bool and the parameter non-null, or the cast or the Equals call
        /// throws. Example: value true with "Beam" returns false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
           
            var isMember = (bool)value;
            if (parameter.Equals("Member"))
            {
                return isMember;
            }
            else if (parameter.Equals("Beam"))
            {
                return !isMember;
            }
            return false;
        }

        /// <summary>
        /// With "Beam", a false value from the target becomes true, which restores the source that
        /// showed false.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isMember = (bool)value;
            if (parameter.Equals("Member"))
            {
                return isMember;
            }
            else if (parameter.Equals("Beam"))
            {
                return !isMember;
            }
            return false;
        }
        #endregion
    }
}
