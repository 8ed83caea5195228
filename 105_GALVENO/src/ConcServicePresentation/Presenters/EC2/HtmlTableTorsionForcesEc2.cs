using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
	/// <summary>
	/// Table where results for EC2 are displayed
	/// </summary>
	public class HtmlTableTorsionForcesEc2 : HtmlTable
	{
		/// <summary>
		/// A single torsion result forms the one row of this table.
		/// </summary>
		private IResULSTorsionOneCombiEC2 actResult;

		public HtmlTableTorsionForcesEc2(IResULSTorsionOneCombiEC2 actResult, ResourceDictionary resources)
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
			// Every resistance part of the torsion check uses the moment converter so all columns
			// share one unit.
			TableColumnDefinition trdc = new TableColumnDefinition("trdc", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd,c"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_TorsionTRdcExplanation);
			TableColumnDefinition trdmax = new TableColumnDefinition("trdmax", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd,max"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_TorsionTRdmaxExplanation);
			TableColumnDefinition trds = new TableColumnDefinition("trds", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd,s"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_TorsionTRdsExplanation);
			TableColumnDefinition trdsl = new TableColumnDefinition("trdsl", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd,sl"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_TorsionTRdslExplanation);
			TableColumnDefinition trd = new TableColumnDefinition("trd", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_TorsionTRdExplanation);

			// Marks the acting torsion as the Mx component for the converter, as in the summary
			// table.
			MomentColumn.ConverterParameter = "Mx";

			//definition of table columns
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>();
			// Partial resistances come before the governing value TRd in the last column.
			columnDefinitions.Add(MomentColumn);
			columnDefinitions.Add(trdc);
			columnDefinitions.Add(trdmax);
			columnDefinitions.Add(trds);
			columnDefinitions.Add(trdsl);
			columnDefinitions.Add(trd);

			//inicalziation of list with data source
			List<object> datasource = new List<object>();
			// Always one row, so the empty check below never returns null for this table.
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
