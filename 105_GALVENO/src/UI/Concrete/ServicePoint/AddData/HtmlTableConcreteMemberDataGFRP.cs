/*
 * Builds a four-row HTML table of label and value cells from GFRP concrete member data whenever
 * the data context changes, and hands it to AddText as one string. The rows are member type,
 * exposure class, relative humidity and the creep coefficient at infinity. Labels come from
 * translated resources, and values come from converter objects.
 */
using System;
using System.Text;
using System.Windows;

using CI.Common.UnitConverters;
using GALVENO.Services.MemberData.Concrete.GFRP;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;

using PrideZa.Translation;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// HTML table presenter of concrete member data for GFRP.
  /// </summary>
  public class HtmlTableConcreteMemberDataGFRP : HtmlProtocolChapter
  {
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public HtmlTableConcreteMemberDataGFRP()
    {
      DataContextChanged += OnDataContextChanged;

      Resources.MergedDictionaries.Add(new ResourceDictionary()
      {
        Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/AddData/AddDataDictionary.xaml")
      });
   
      Resources.MergedDictionaries.Add(new ResourceDictionary()
      {
        Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/AddData/GFRP/AddDataGFRPDictionary.xaml")
      });
    }

    #endregion

    /// <summary>
    /// Data context has changed.
    /// </summary>
    /// <param name="sender">Object firing event.</param>
    /// <param name="e">Event args.</param>
    private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
    {
      // A null context, or one that is not GFRP member data, produces no output, and the chapter
      // is left as it was.
      if (!(e.NewValue is IConcreteMemberDataGFRP data))
      {
        return;
      }

      // The 1000 is only the initial capacity, and the builder grows if the table is longer.
      StringBuilder sb = new StringBuilder(1000);
      sb.AppendLine("<div> <table>");
      sb.AppendLine("\t<tbody>");

      // The general converter supplies the member type, and the GFRP converter supplies exposure
      // class and creep. The string parameter names the field each one converts.
      var converter = new ConcreteMemberDataConverter();
      var GFRPconverter = new ConcreteMemberDataConverterGFRP();

      sb.Append("\t\t<tr>");
      // Only the first row sets cell widths, and the cells in later rows carry no width of their
      // own.
      sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>",
          PrideZa.Translation.Resources.AddDataDictionary_memberType);
      sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>",
          converter.Convert(data, typeof(string), "MemberType", null));
      sb.Append("\t\t</tr>");

      sb.Append("\t\t<tr>");
      sb.AppendFormat("\t\t\t<td> {0} </td>",
          PrideZa.Translation.Resources.AddDataDictionary_exposureClass);
      sb.AppendFormat("\t\t\t<td> {0} </td>",
          GFRPconverter.Convert(data, typeof(string), "ExposureClass", null));
      sb.Append("\t\t</tr>");

      sb.Append("\t\t<tr>");
      sb.AppendFormat("\t\t\t<td> {0} </td>",
        PrideZa.Translation.Resources.AddDataDictionary_RelativeHumidity);
      var convRel = new RelativeHumidityConverter();
      // The humidity cell joins two conversions of the same value with a space: the number
      // converted as double, then the sign alone requested with "signOnly".
      sb.AppendFormat("\t\t\t<td> {0} </td>",
          $"{convRel.Convert(data.RelativeHumidity, typeof(double), null, null)} {convRel.Convert(data.RelativeHumidity, typeof(string), "signOnly", null)}");
      sb.Append("\t\t</tr>");

      sb.Append("\t\t<tr>");
      // This label is fixed markup with a subscript, not a translated resource.
      sb.Append("\t\t\t<td> Φ<sub>inf</sub> </td>");
      sb.AppendFormat("\t\t\t<td> {0} </td>",
          GFRPconverter.Convert(data, typeof(string), "CreepCoeffInfinity", null));
      sb.Append("\t\t</tr>");

      sb.AppendLine("\t</tbody>");
      sb.AppendLine("</table></div>");

      AddText(sb.ToString());
    }
  }
}
