/*
 * One-way WPF converter that maps a ConnectionHeaderData.AnalysisCheckType value to a bool: true
 * for the three stress variants, false for every other value.
 */
using SyneLin.OpenModel.Geometry2D;
using SyneLin.WsBase;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ConModeler.ConnectionPlugIn
{
  public class AnalysisTypeToCanEquilibriumConverter : IValueConverter
  {
    public AnalysisTypeToCanEquilibriumConverter() { }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The value is cast directly, so the binding must supply an AnalysisCheckType; for example
      // StiffnessSemiRigid falls through to false.
      switch (((ConnectionHeaderData.AnalysisCheckType)value))
      {
        case ConnectionHeaderData.AnalysisCheckType.Stress:
        case ConnectionHeaderData.AnalysisCheckType.StressRigid:
        case ConnectionHeaderData.AnalysisCheckType.StressSemiRigid:
          return true;
      }

      return false;

    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
