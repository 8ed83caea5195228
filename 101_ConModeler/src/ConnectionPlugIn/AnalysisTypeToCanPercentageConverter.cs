/*
 * Tells WPF bindings whether a load can be entered as a percentage. It returns true for the
 * Stress, UnitY, UnitZ, UnitYZ and Bearing analysis checks and false for any other check type; it
 * converts one way only.
 */
using PrideZa.ConDesignProposer.Common;
using System.Windows.Data;
using System.Windows;
namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Converts the analysis type to an indication whether the load can be entered as a percentage.
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class AnalysisTypeToCanPercentageConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast expects a boxed AnalysisCheckType, so a null or differently typed value
            // throws instead of returning false.
            ConnectionHeaderData.AnalysisCheckType analysisType = (ConnectionHeaderData.AnalysisCheckType)value;
            return
                analysisType == ConnectionHeaderData.AnalysisCheckType.Stress ||
                analysisType == ConnectionHeaderData.AnalysisCheckType.UnitY ||
                analysisType == ConnectionHeaderData.AnalysisCheckType.UnitZ ||
                analysisType == ConnectionHeaderData.AnalysisCheckType.UnitYZ ||
                analysisType == ConnectionHeaderData.AnalysisCheckType.Bearing;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported, so only one-way bindings can use this converter.
            throw new System.NotSupportedException();
        }
    }
}
