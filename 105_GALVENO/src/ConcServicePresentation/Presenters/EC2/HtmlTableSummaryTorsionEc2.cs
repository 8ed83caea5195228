using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
	/// <summary>
	/// Table where results for EC2 are displayed
	/// </summary>
	public class HtmlTableSummaryTorsionEc2 : HtmlTable
	{
		/// <summary>
		/// One torsion result per combination; it is shown as a single row.
		/// </summary>
		private IResULSTorsionOneCombiEC2 actResult;

		public HtmlTableSummaryTorsionEc2(IResULSTorsionOneCombiEC2 actResult, ResourceDictionary resources)
			: base(resources)
		{
			this.actResult = actResult;
		}

		/// <summary>
		/// Returns Html table with results
		/// </summary>
		/// <returns>Returns Html table with results</returns>
		public override SimpleTable Table()
		{
			//columns initialization
			TableColumnDefinition MomentColumn = new TableColumnDefinition("Fd.Mx", ProtocolHelpersCs.WriteSubscriptValue("T", "Ed"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteTEdExplanation);
			// Resistance uses the same moment converter as the acting moment so both are printed
			// in the same unit.
			TableColumnDefinition trd = new TableColumnDefinition("trd", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_TorsionTRdExplanation);
			TableColumnDefinition ExploitationColumn = new TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			TableColumnDefinition LimitColumn = new TableColumnDefinition("LimitCheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			TableColumnDefinition checkColumn = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// The parameter tells BendMomentConverter which moment component the value is,
			// matching the Fd.Mx path of the column.
			MomentColumn.ConverterParameter = "Mx";

			//definition of table columns
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>();
			// Acting moment, resistance, utilisation, limit and result, in that order, across one
			// row.
			columnDefinitions.Add(MomentColumn);
			columnDefinitions.Add(trd);
			columnDefinitions.Add(ExploitationColumn);
			columnDefinitions.Add(LimitColumn);
			columnDefinitions.Add(checkColumn);

			//inicalziation of list with data source
			List<object> datasource = new List<object>();
			// Exactly one row is added, so the count check below cannot trigger here.
			datasource.Add(actResult);

			//some results doesn't contain tabular data(only tex or text). If table doesn't contain data table is not added
			if (datasource.Count == 0)
			{
				return null;
			}

			//generaton of table
			return new SimpleTable(datasource, columnDefinitions);
		}
	}
}
