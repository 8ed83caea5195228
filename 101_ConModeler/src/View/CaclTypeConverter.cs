/*
 * Turns an analysis check type into display text for WPF bindings. By default it gives a short
 * padded code label. When the converter parameter reads "ToolTip" it gives a two-line tooltip
 * built from localized resources. Conversion runs one way only, and ConvertBack always throws
 * NotSupportedException.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using System;
using System.Windows.Data;

namespace ConModeler.View
{
  [ValueConversion(typeof(ConnectionHeaderData.AnalysisCheckType), typeof(string))]
  public class CaclTypeConverter : IValueConverter
  {
    public CaclTypeConverter() { }

    public Object Convert(Object value, Type targetType,
      Object parameter, System.Globalization.CultureInfo culture)
    {
      // The parameter is compared through ToString, so any object whose string form is "ToolTip"
      // selects the tooltip text; a null parameter falls through to the short label.
      if (parameter != null && parameter.ToString() == "ToolTip")
      {
        String s = null;
        // Each tooltip puts the first resource string on one line and the second on the next,
        // joined by a newline; a value with no case here leaves s null, so null is returned.
        switch ((ConnectionHeaderData.AnalysisCheckType)value)
        {
          case ConnectionHeaderData.AnalysisCheckType.EPS:
            s = String.Format("{0}\n{1}", Resource.AnalysisStressStrain, Resource.AnalysisCheckType_StressTT);
            break;
          case ConnectionHeaderData.AnalysisCheckType.ST:
            s = String.Format("{0}\n{1}", Resource.AnalysisCheckType_StiffnessTT0, Resource.AnalysisCheckType_StiffnessTT1);
            break;
          case ConnectionHeaderData.AnalysisCheckType.CD:
            s = String.Format("{0}\n{1}", Resource.AnalysisCheckType_MaxCapacityTT0, Resource.AnalysisCheckType_MaxCapacityTT1);
            break;
          case ConnectionHeaderData.AnalysisCheckType.DR:
            s = String.Format("{0}\n{1}", Resource.AnalysisCheckType_TotalCapacityTT0, Resource.AnalysisCheckType_TotalCapacityTT1);
            break;
          case ConnectionHeaderData.AnalysisCheckType.FAT:
            s = String.Format("{0}\n{1}", Resource.AnalysisFatigue, Resource.AnalysisFatigueTT);
            break;
        }
        return s;
      }
      // Each label carries a leading and trailing space, for example EPS gives " EPS "; values not
      // listed reach the final return of null.
      switch ((ConnectionHeaderData.AnalysisCheckType)value)
      {
        case ConnectionHeaderData.AnalysisCheckType.EPS:
          return " EPS ";
        case ConnectionHeaderData.AnalysisCheckType.ST:
          return " ST ";
        case ConnectionHeaderData.AnalysisCheckType.CD:
          return " CD ";
        case ConnectionHeaderData.AnalysisCheckType.DR:
          return " DR ";
        case ConnectionHeaderData.AnalysisCheckType.FAT:
          return " FAT ";
      }
      return null;
    }

    public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
