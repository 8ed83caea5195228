/*
 * Builds a one-row table for one crack-width combination. It shows the compression zone depth x
 * beside its limit x_min, then the check value, its limit and the check result. The constructor
 * keeps the combination result, and each Table() call wraps it in a new
 * HtmlTableSummaryCrackDepthVM bound to these five columns.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableSummaryCrackDepth : HtmlTable
	{
		/// <summary>
		/// Read on every Table() call, so repeated calls build equal rows from the same result.
		/// </summary>
		ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;

		public HtmlTableSummaryCrackDepth(ResourceDictionary resources, ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) 
			: base(resources)
		{
			this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;

		}

		public override SimpleTable Table()
		{
			var colX = new TableColumnDefinition("X", "x", new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationDepthOfCompressionZoneWater, true);
			var colMaxX = new TableColumnDefinition("X_min", ProtocolHelpersCs.WriteSubscriptValue("x", "min"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationLimitDepthOfCompressionZone, true);
			var colCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
			var colLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
			// Like the combination column of the stress summary, this uses the overload with a
			// null fourth argument and the explanation last.
			var colResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			var columns = new List<TableColumnDefinition>();
			columns.Add(colX);
			columns.Add(colMaxX);
			columns.Add(colCheckValue);
			columns.Add(colLimitCheckValue);
			columns.Add(colResult);

			var items = new List<object>();
			items.Add(new HtmlTableSummaryCrackDepthVM(resSLSCrackWidthOneCombiEC2));

			if (items.Count == 0)
				return null;

			return new SimpleTable(items, columns);
		}
	}
}
