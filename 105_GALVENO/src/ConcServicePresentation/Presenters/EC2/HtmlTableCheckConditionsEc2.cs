/*
 * Builds a four-column result table from fire-resistance check values. The constructor wraps the
 * input list in a TableCheckConditionsVM, which formats each value into display strings. Table()
 * then places those rows under column definitions whose keys match the row properties ValueType,
 * Value, LimitValue and Result, and it returns null when there are no rows.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;
using System.Web;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
  public class HtmlTableCheckConditionsEc2 : HtmlTable
  {
    /// <summary>
    /// Built once in the constructor, so every call to Table() reads the same already formatted
    /// rows.
    /// </summary>
    private readonly TableCheckConditionsVM Result;
    public HtmlTableCheckConditionsEc2(IList<IFireResistanceTableValue> values, ResourceDictionary resources) : base(resources)
    {
      Result = new TableCheckConditionsVM(values, resources);
    }

    public override SimpleTable Table()
    {
      // The "Type" header is looked up in the instance resource dictionary; the as cast gives a
      // null header if that entry is not a string.
      TableColumnDefinition columnValueType = new TableColumnDefinition("ValueType", resources["Type"] as string);
      TableColumnDefinition columnValue = new TableColumnDefinition("Value", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_Value, Resources.DictionaryConcreteResultsString_ValueCalc)) { HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
      TableColumnDefinition columnLimitValue = new TableColumnDefinition("LimitValue", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_Value, Resources.DictionaryConcreteResultsString_ValueLim)) { HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
      TableColumnDefinition columnStatus = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter());

      List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				columnValueType,
				columnValue,
				columnLimitValue,
				columnStatus
			};

      // The rows are copied into a list of object because SimpleTable takes untyped rows; an empty
      // input list leads to the null return below.
      List<object> rows = new List<object>(Result.Content);
      if (rows.Count == 0) return null;
      return new SimpleTable(rows, columns);
    }
  }
}
