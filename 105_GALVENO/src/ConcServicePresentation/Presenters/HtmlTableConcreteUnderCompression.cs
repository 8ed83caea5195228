/*
 * Builds the table for the compression check of one concrete fatigue point. Table() defines
 * columns for the minimum and maximum concrete stress, the fatigue design strength, the
 * characteristic strength and the three check columns. It adds them one by one in display order.
 * It then places the stored point into a one-element item list and returns a SimpleTable from that
 * list and the columns. The point comes from the constructor and is read only when Table() runs.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Collections.Generic;
using System.Windows;


namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableConcreteUnderCompression : HtmlTable
	{
		/// <summary>
		/// The fatigue point shown in the table, set by the constructor.
		/// </summary>
		private IConcreteFatiguePoint concreteFatiguePoint;

		public HtmlTableConcreteUnderCompression(ResourceDictionary resources, IConcreteFatiguePoint concreteFatiguePoint) : base(resources)
		{
			this.concreteFatiguePoint = concreteFatiguePoint;
		}

		public override SimpleTable Table()
		{
			// Both stress columns use StressConverter and take their explanations from the base
			// class's Resources.
			TableColumnDefinition SigmacMin = new TableColumnDefinition("SigmacMin", ProtocolHelpersCs.WriteSubscriptValue("σ", "c,min"), new StressConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationSigmacmin);
			TableColumnDefinition SigmacMax = new TableColumnDefinition("SigmacMax", ProtocolHelpersCs.WriteSubscriptValue("σ", "c,max"), new StressConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationSigmacmax);

			// The key is "Fcdfat", although the variable is named Fcd; the header and explanation
			// are the same as the fatigue strength column in the resistance tables.
			TableColumnDefinition Fcd = new TableColumnDefinition("Fcdfat", ProtocolHelpersCs.WriteSubscriptValue("f", "cd,fat"), new StressConverter() , Resources.DictionaryConcreteResultsEc2_ExplanationFatigueFcdfat ); ;
			// This column has no explanation text; an empty string is passed.
			TableColumnDefinition Fck = new TableColumnDefinition("Fck", ProtocolHelpersCs.WriteSubscriptValue("f", "ck"), new StressConverter() , "");

			TableColumnDefinition CheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			TableColumnDefinition LimCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			TableColumnDefinition Result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// The order of the Add calls below sets the column order: stresses, strengths, then
			// exploitation, limit and result.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
			columns.Add(SigmacMin);
			columns.Add(SigmacMax);
			columns.Add(Fcd);
			columns.Add(Fck);
			columns.Add(CheckValue);
			columns.Add(LimCheckValue);
			columns.Add(Result);


			// The list receives the stored point before the count is checked, so it holds one
			// element at that point.
			List<object> items = new List<object>();
			items.Add(concreteFatiguePoint);
			if (items.Count == 0)
				return null;
			else
				return new SimpleTable(items, columns);
		}
	}
}
