using System.Text;
using System.Windows;
using static PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Prestress
{
  /// <summary>
  /// Builds raw HTML for the bonded-tendon friction, anchorage and stressing summary. It returns a
  /// string instead of a SimpleTable, so it does not derive from HtmlTable.
  /// </summary>
  public class HtmlTableProtocolBondedTendon
  {
    #region Fields

    private object tendonModel;
    private ResourceDictionary resources;

    #endregion
    
    #region Constructors

    public HtmlTableProtocolBondedTendon(object tendonModel, ResourceDictionary resources)
    {
      this.tendonModel = tendonModel;
      this.resources = resources;
    }
    #endregion

    #region Methods

    public string Table()
    {
      // Only a null model yields an empty string. A model of any other type than
      // BondedTendonDetailDocViewModel becomes null after the cast and fails when the first
      // property is read.
      if (this.tendonModel == null)
      {
        return string.Empty;
      }

      BondedTendonDetailDocViewModel tendonModel = this.tendonModel as BondedTendonDetailDocViewModel;
      StringBuilder builder = new StringBuilder(1000);

      var pLConverter = new CI.Common.UnitConverters.PLConverter();
      var timeConverter = new CI.Common.UnitConverters.ShortTimeConverter();
      var stressConverter = new CI.Common.UnitConverters.StressConverter();
      var angularConverter = new CI.Common.UnitConverters.G1LConverter();
      var coeffConverter = new CI.Common.UnitConverters.CoeffConverter();


      builder.AppendLine("<div> <table>");
      builder.AppendLine("\t<tbody>");
      
      builder.Append("\t\t<tr>");
      builder.AppendFormat("\t\t\t<td style=\"width: 398px\"> {0} </td>", DictionaryTendonDesigner_FrictionCoefficient);
      // Each value cell calls the converter twice: once as a double for the number and once as a
      // string with the "signOnly" parameter, which produces the text shown after the value.
      builder.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} {1} </td>", coeffConverter.Convert(tendonModel.FrictionCoefficient, typeof(double), null, null), coeffConverter.Convert(tendonModel.FrictionCoefficient, typeof(string), "signOnly", null));
      builder.Append("\t\t</tr>");

      builder.Append("\t\t<tr>");
      builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_UnintendedAngularChange);
      builder.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} {1} </td>", angularConverter.Convert(tendonModel.UnintendedAngularChangePerUnit, typeof(double), null, null), angularConverter.Convert(tendonModel.UnintendedAngularChangePerUnit, typeof(string), "signOnly", null));
      builder.Append("\t\t</tr>");
    
      builder.Append("\t\t<tr>");
      builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_Indication);
      builder.AppendFormat("\t\t\t<td> {0} </td>", tendonModel.IndicationText);
      builder.Append("\t\t</tr>");

      builder.Append("\t\t<tr>");
      builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_StressingType);
      builder.AppendFormat("\t\t\t<td> {0} </td>", tendonModel.StressingProcedureTypeText);
      builder.Append("\t\t</tr>");

      // The keeping-stress duration row appears only when the model enables it.
      if (tendonModel.IsEnableDurationOfKeepingStress)
      {       
        builder.Append("\t\t<tr>");
        builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_DurationKeepingStress);
        builder.AppendFormat("\t\t\t<td> {0} {1} </td>", timeConverter.Convert(tendonModel.DurationOfKeepingStress, typeof(double), null, null), timeConverter.Convert(tendonModel.DurationOfKeepingStress, typeof(string), "signOnly", null));
        builder.Append("\t\t</tr>");
      }

      // The anchorage-set and initial-stress rows follow the begin and end enable flags, so a
      // tendon stressed from one end prints only that end's rows. Both begin rows come before the
      // end rows for each kind of value.
      if (tendonModel.IsEnableFromBegin)
      {        
        builder.Append("\t\t<tr>");
        builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_AnchorageSetBegin);
        builder.AppendFormat("\t\t\t<td> {0} {1} </td>", pLConverter.Convert(tendonModel.AnchorageSetBegin, typeof(double), null, null), pLConverter.Convert(tendonModel.AnchorageSetBegin, typeof(string), "signOnly", null));
        builder.Append("\t\t</tr>");
      }

      if (tendonModel.IsEnableFromEnd)
      {
        builder.Append("\t\t<tr>");
        builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_AnchorageSetEnd);
        builder.AppendFormat("\t\t\t<td> {0} {1} </td>", pLConverter.Convert(tendonModel.AnchorageSetEnd, typeof(double), null, null), pLConverter.Convert(tendonModel.AnchorageSetEnd, typeof(string), "signOnly", null));
        builder.Append("\t\t</tr>");
      }
      if (tendonModel.IsEnableFromBegin)
      {
        builder.Append("\t\t<tr>");
        builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_InitialStressBegin);
        builder.AppendFormat("\t\t\t<td> {0} {1} </td>", stressConverter.Convert(tendonModel.InitialStressBegin, typeof(double), null, null), stressConverter.Convert(tendonModel.InitialStressBegin, typeof(string), "signOnly", null));
        builder.Append("\t\t</tr>");
      }

      if (tendonModel.IsEnableFromEnd)
      {        
        builder.Append("\t\t<tr>");
        builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_InitialStressEnd);
        builder.AppendFormat("\t\t\t<td> {0} {1} </td>", stressConverter.Convert(tendonModel.InitialStressEnd, typeof(double), null, null), stressConverter.Convert(tendonModel.InitialStressEnd, typeof(string), "signOnly", null));
        builder.Append("\t\t</tr>");
      }

      builder.AppendLine("\t</tbody>");
      builder.AppendLine("</table></div>");
      return builder.ToString();
    }
    #endregion
  }
}
