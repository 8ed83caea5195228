/*
 * Builds the overall fatigue summary table from one TableFatigueOverallVM. Table() defines a
 * governing-check column and the shared exploitation, limit and result columns. It adds these four
 * in display order. It then wraps the stored view model in a one-element item list and returns a
 * SimpleTable from that list and the columns. The view model is kept from construction and is read
 * only when Table() runs.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using PrideZa.Translation;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableFatigueOverall : HtmlTable
	{
		/// <summary>
		/// The summary view model shown as the table's item; set by the constructor.
		/// </summary>
		private TableFatigueOverallVM tableFatigueOverallVM;

		public HtmlTableFatigueOverall(ResourceDictionary resources, TableFatigueOverallVM tableFatigueOverallVM) : base(resources)
		{
			this.tableFatigueOverallVM = tableFatigueOverallVM;
		}

		public override SimpleTable Table()
		{
			// This column uses the three-argument overload with a null converter and no
			// explanation text.
			TableColumnDefinition GoverningCheck = new TableColumnDefinition("GoverningCheck", Resources.DictionaryConcreteResultsString_OverallGoverning, null);

			TableColumnDefinition CheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			TableColumnDefinition LimCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			TableColumnDefinition Result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
			
			// Four columns, added in display order: governing check, exploitation, limit, result.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
			columns.Add(GoverningCheck);
			columns.Add(CheckValue);
			columns.Add(LimCheckValue);
			columns.Add(Result);

			
			// The view model is added before the count check, so the list has one element there.
			List<object> items= new List<object>();
			items.Add(tableFatigueOverallVM);
			if (items.Count == 0)
				return null;
			else
				return new SimpleTable(items, columns);
		}
	}
}
