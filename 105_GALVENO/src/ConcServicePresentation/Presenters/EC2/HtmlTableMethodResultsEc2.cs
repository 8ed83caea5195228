/*
 * Builds a five-column table of computed values, limits, utilization and pass/fail state, plus a
 * dictionary of explanations keyed by value type. The constructor converts the input through
 * TableMethodResultsVM, which formats each value and looks up its explanation. Table() then uses
 * those formatted rows both as table rows and as the source of the explanation dictionary. It
 * returns null when the input list is empty.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
  public class HtmlTableMethodResultsEc2 : HtmlTable
  {
    private readonly TableMethodResultsVM Result;
    public HtmlTableMethodResultsEc2(IList<IFireResistanceTableValue> values, ResourceDictionary resources): base(resources)
    {
      Result = new TableMethodResultsVM(values, resources);
    }

    public override SimpleTable Table()
    {
      TableColumnDefinition columnValueType = new TableColumnDefinition("ValueType", resources["Type"] as string);
      TableColumnDefinition columnValue = new TableColumnDefinition("Value", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_Value, Resources.DictionaryConcreteResultsString_ValueCalc)) { HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
      TableColumnDefinition columnLimitValue = new TableColumnDefinition("LimitValue", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_Value,Resources.DictionaryConcreteResultsString_ValueLim)) { HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
      TableColumnDefinition columnCheckValue = new TableColumnDefinition("CheckValue",Resources.DictionaryConcreteResultsString_Utilization, new CheckValueConverter());
      TableColumnDefinition columnStatus = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter());

      List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				columnValueType,
				columnValue,
				columnLimitValue,
        columnCheckValue,
				columnStatus
			};

      // Rows come from the view model built in the constructor, so an empty input list returns
      // null before any explanation work is done.
      List<object> rows = new List<object>(Result.Content);

      if (rows.Count == 0) return null;

      //Explanation dictionary
      Dictionary<object, string> explanatory = new Dictionary<object, string>();
      foreach (var row in Result.Content)
      {
        // ValueType is formatted as "text [sign]", so cutting at the first "[" keeps the text part
        // with its trailing space; for example "X [mm]" becomes the key "X ".
        string key = row.ValueType;
        var indexOf = key.IndexOf("[");
        if(indexOf > -1) key = key.Substring(0, indexOf);
        // When several rows give the same key, only the first row's explanation is kept, so the
        // dictionary holds one entry per distinct key.
        if (!explanatory.ContainsKey(key)) explanatory.Add(key,row.Explanation);
      }

      return new SimpleTable(rows, columns, explanatory);
    }
  }
}
