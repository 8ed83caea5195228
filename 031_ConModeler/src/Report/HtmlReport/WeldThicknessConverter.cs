/*
 * Formats a weld thickness as display text, wrapping the thickness unit converter's output in a
 * marker pattern chosen by the weld type fixed at construction; converting back is not supported.
 */
using SyneLin.Connections.Data;
using CI.Common.UnitConverters;
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace ConModeler.Report.HtmlReport
{
  /// <summary>
  /// Converter pro prezentaci velikost tloušťky svarů
  /// </summary>
  public class WeldThicknessConverter : IValueConverter
  {
    private WeldTypeCode weldType;
    private ThicknessUnitConverter plc = new ThicknessUnitConverter();

    public WeldThicknessConverter(WeldTypeCode weldType)
    {
      this.weldType = weldType;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A "signOnly" parameter skips weld-type handling and returns the unit converter's output,
      // even for non-double values.
      if(parameter != null && parameter.ToString() == "signOnly")
      {
        return plc.Convert(value, typeof(string), parameter, culture);
      }

      if(value is double)
      {
        // Only an exact longitudinal match shows a dash; combined flags fall through.
        if(weldType == WeldTypeCode.ConstructionWeldLongitudinal)
        {
          return "-";
        }
        string ret;
        // katetovy svar
        if(weldType.HasFlag(WeldTypeCode.ConstructionWeldTransverse))
        {
          // Transverse is tested first, so it wins when the flange flag is also set.
          ret = "◢{0}◣";
        }
        // svar na lemu
        else if(weldType.HasFlag(WeldTypeCode.ConstructionWeldFlange))
        {
          ret = "{0}";
        }
        else
        {
          ret = "◢{0}";
        }

        return string.Format(ret, plc.Convert(value, typeof(string), parameter, culture));
      }

      // Any non-double value, including null, yields null.
      return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }

}
