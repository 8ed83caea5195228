/*
 * Maps a TendonReleasing enum value to its localized display text from the resource strings for
 * WPF bindings: Gradual and Sudden each get their own text, and any other value shows as an empty
 * string.
 */
using System;
using System.Windows.Data;
using GALVENO.UI.StructModel.Libraries.Properties;
using GALVENO.StructModel.Libraries.Prestress;

namespace GALVENO.UI.StructModel.Libraries.Prestress.Ec2
{
    /// <summary>
    /// Value converter for Tendon Releasing.
    /// </summary>
    [ValueConversion(typeof(TendonReleasing),typeof(String))]
    class TendonReleasingBlockConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a TendonReleasing, including null, fails this cast with an
            // exception.
            switch ((TendonReleasing)value)
            {
                case TendonReleasing.Gradual:
                    return Resources.Gradual;
                case TendonReleasing.Sudden:
                    return Resources.Sudden;
                default:
                    return String.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
