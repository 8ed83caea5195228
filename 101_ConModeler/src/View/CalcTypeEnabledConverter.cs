/*
 * Decides whether an analysis check type is shown as enabled. EPS and FAT always are, while ST, CD
 * and DR are enabled only when a shared data entry holds a positive value. Any other value is
 * disabled.
 */
using ConModeler.ConnectionPlugIn;
using System;
using System.Windows.Data;

namespace ConModeler.View
{
  [ValueConversion(typeof(ConnectionHeaderData.AnalysisCheckType), typeof(System.Boolean))]
  public class CalcTypeEnabledConverter : IValueConverter
  {
    public CalcTypeEnabledConverter() { }

    public Object Convert(Object value, Type targetType,
      Object parameter, System.Globalization.CultureInfo culture)
    {
      switch ((ConnectionHeaderData.AnalysisCheckType)value)
      {
        case ConnectionHeaderData.AnalysisCheckType.EPS:
        case ConnectionHeaderData.AnalysisCheckType.FAT:
          return true;
        case ConnectionHeaderData.AnalysisCheckType.ST:
        case ConnectionHeaderData.AnalysisCheckType.CD:
        case ConnectionHeaderData.AnalysisCheckType.DR:
          return AdvancedModuleAvailable();
      }
      return false;
    }

    public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    protected bool AdvancedModuleAvailable()
    {
      object o;
      // True only when key 1029 exists in the shared data dictionary and its value is non-null
      // and, read as an unsigned integer, above zero; the value must be a boxed uint for the
      // unboxing cast to succeed.
      if (CI.Common.DE.Instance.Data.TryGetValue(1029, out o))
      {
        if (o != null && ((uint)o) > 0)
        {
          return true;
        }
      }
      return false;
    }
  }
}
