/*
 * Presents one IResFireResistanceTableColumnBEC2 result as a single-row table with seven columns:
 * one force, two area, two stress and two coefficient columns. Each column has its own unit
 * converter, and every column but the first also carries an explanation text from the translation
 * resources. The result object given to the constructor is used directly as the row, so its
 * properties must match the column keys N0ed_fi, Ac, fcd, As, fyd, omega and n.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Web;
using System.Windows;
using System.Windows.Documents;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
  public class HtmlTableMethodColumnBEc2 : HtmlTable
  {
    readonly IResFireResistanceTableColumnBEC2 Result;
    public HtmlTableMethodColumnBEc2(IResFireResistanceTableColumnBEC2 values, ResourceDictionary resources) : base(resources)
    {
      Result = values;
    }

    public override SimpleTable Table()
    {
      TableColumnDefinition columnName = new TableColumnDefinition("N0ed_fi", ProtocolHelpersCs.WriteSubscriptValue("N", "0,ed,fi"), new ForceConverter());
      TableColumnDefinition columnAc = new TableColumnDefinition("Ac", ProtocolHelpersCs.WriteSubscriptValue("A", "c"), new PLLConverter(), Resources.DictionaryConcreteResultsString_FrAcExplanation);
      TableColumnDefinition columnFcd = new TableColumnDefinition("fcd", ProtocolHelpersCs.WriteSubscriptValue("f", "cd"), new StressConverter(), Resources.DictionaryConcreteResultsString_FrfcdExplanation);
      // Unlike the other columns, As is given two converters, PLLConverter and StressConverter,
      // before its explanation text.
      TableColumnDefinition columnAs = new TableColumnDefinition("As", ProtocolHelpersCs.WriteSubscriptValue("A", "s"), new PLLConverter(), new StressConverter(), Resources.DictionaryConcreteResultsString_FrasExplanation1 );
      TableColumnDefinition columnfyd = new TableColumnDefinition("fyd", ProtocolHelpersCs.WriteSubscriptValue("f", "yd"), new StressConverter(), Resources.DictionaryConcreteResultsString_FrfydExplanation);
      // ω and n are wrapped in HtmlString, so their header text is marked as already encoded HTML
      // rather than plain text.
      TableColumnDefinition columnOmega = new TableColumnDefinition("omega",new HtmlString("ω"), new CoeffConverter(), Resources.DictionaryConcreteResultsString_FromegaExplanation);
      TableColumnDefinition columnn = new TableColumnDefinition("n", new HtmlString("n"), new CoeffConverter(), Resources.DictionaryConcreteResultsString_FrnExplanation);

      List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
        columnName,
				columnAc,
				columnFcd,
				columnAs,
				columnfyd,
        columnOmega,
        columnn
			};

      List<object> rows = new List<object>();
      // The single row is the result object itself; no view model is built for this table.
      rows.Add(Result);

      if (rows.Count == 0) return null;
      return new SimpleTable(rows, columns);
    }
  }
}
