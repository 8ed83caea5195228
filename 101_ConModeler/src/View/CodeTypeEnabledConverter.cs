/*
 * Decides whether a design-code choice is enabled: SIA is always disabled. Every other value,
 * including one that is not a CodeType at all, is enabled only when the shared data check
 * succeeds.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.WsLibCssService;
using System;
using System.Windows.Data;

namespace ConModeler.View
{
  [ValueConversion(typeof(ConnectionHeaderData.AnalysisCheckType), typeof(System.Boolean))]
  public class CodeTypeEnabledConverter : IValueConverter
  {
    public CodeTypeEnabledConverter() { }

    public Object Convert(Object value, Type targetType,
      Object parameter, System.Globalization.CultureInfo culture)
    {
      if (value is CodeType)
      {
        CodeType codeType = (CodeType)value;
        if (codeType == CodeType.SIA)
        {
          return false;
        }
      }
      return AdvancedModuleAvailable();
    }

    public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    protected bool AdvancedModuleAvailable()
    {
      object o;
      // Same test as in the analysis converter: key 1029 must exist and hold a non-null boxed uint
      // greater than zero, otherwise the result is false.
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
