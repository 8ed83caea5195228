/*
 * Presents one IResFireResistanceOneCombiEC2 result as a single-row table. Three internal-force
 * columns show N through ForceConverter and My and Mz through BendMomentConverter. The check value
 * and its limit use CheckValueConverter, and the pass/fail state uses CheckResultConverter. Column
 * keys such as Fd.N are written as dotted paths, and each force column gets a converter parameter
 * naming its component.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Web;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
  public class HtmlTableSummaryFireResistanceEc2 : HtmlTable
  {
    private readonly IResFireResistanceOneCombiEC2 actResult;
    public HtmlTableSummaryFireResistanceEc2(IResFireResistanceOneCombiEC2 actResult, ResourceDictionary resources) : base(resources)
    {
      this.actResult = actResult;
    }

    public override SimpleTable Table()
    {
      TableColumnDefinition columnMomN = new TableColumnDefinition("Fd.N", ProtocolHelpersCs.WriteSubscriptValue("N","ed,fi"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteNEdFiExplanation);
      TableColumnDefinition columnMomMy = new TableColumnDefinition("Fd.My", ProtocolHelpersCs.WriteSubscriptValue("M","ed,y,fi"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteMEydFiExplanation);
      TableColumnDefinition columnMomMz = new TableColumnDefinition("Fd.Mz", ProtocolHelpersCs.WriteSubscriptValue("M","ed,z,fi"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteMEzdFiExplanation);
      // CheckValue and LimitCheckValue share CheckValueConverter but have different headers, the
      // exploitation text and the limit text.
      TableColumnDefinition columnCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter());
      TableColumnDefinition columnLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter());
      TableColumnDefinition columnStatus = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter());

      List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				columnMomN,
				columnMomMy,
				columnMomMz,
				columnCheckValue,
				columnLimitCheckValue,
				columnStatus
			};

      // The parameters are set after the list is built, but the list holds these same column
      // instances, so the values still reach the table built below.
      columnMomN.ConverterParameter = "N";
      columnMomMy.ConverterParameter = "My";
      columnMomMz.ConverterParameter = "Mz";

      List<object> rows = new List<object>();
      // The result passed to the constructor is the only row.
      rows.Add(actResult);

      if (rows.Count == 0) return null;

      return new SimpleTable(rows, columns);
    }
  }
}
