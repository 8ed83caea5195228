/*
 * Builds a one-row HTML table of intermediate EC2 torsion values for a single combination. The row
 * is the stored result object itself rather than a collection. Seven columns show Ak, uk, teff,
 * asw, Asl, Asp and θ, and each is formatted by a converter suited to its kind of value.
 */
using System.Collections.Generic;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
	/// <summary>
	/// Table where results for EC2 are displayed
	/// </summary>
	public class HtmlTableTorsionIntermediateResultsEc2 : HtmlTable
	{
		/// <summary>
		/// Stored by the constructor and added as the only row when Table runs.
		/// </summary>
		private IResULSTorsionOneCombiEC2 actResults;

		public HtmlTableTorsionIntermediateResultsEc2(IResULSTorsionOneCombiEC2 actResult, ResourceDictionary resources)
			: base(resources)
		{
			this.actResults = actResult;
		}

		/// <summary>
		/// Returns Html table with results
		/// </summary>
		/// <returns>Returns Html table with results</returns>
		public override SimpleTable Table()
		{
			//columns initialization
			TableColumnDefinition akColumn = new TableColumnDefinition("ak", ProtocolHelpersCs.WriteSubscriptValue("A", "k"), new PLLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_TorsionAkExplanation);
			// uk and teff use PLConverter, Ak, Asl and Asp use PLLConverter, and asw uses
			// PLL_LConverter, so each column is converted in its own kind of unit.
			TableColumnDefinition ukColumn = new TableColumnDefinition("uk", ProtocolHelpersCs.WriteSubscriptValue("u", "k"), new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_TorsionukExplanation);
			TableColumnDefinition teColumn = new TableColumnDefinition("te", ProtocolHelpersCs.WriteSubscriptValue("t", "eff"), new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_TorsionteffExplanation);
			TableColumnDefinition aswColumn = new TableColumnDefinition("asw", ProtocolHelpersCs.WriteSubscriptValue("a", "sw"), new PLL_LConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TorsionAswExplanation);
			TableColumnDefinition aslColumn = new TableColumnDefinition("asl", ProtocolHelpersCs.WriteSubscriptValue("A", "sl"), new PLLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TorsionAslExplanation);
			TableColumnDefinition aspColumn = new TableColumnDefinition("asp", ProtocolHelpersCs.WriteSubscriptValue("A", "sp"), new PLLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TorsionAspExplanation);
			// θ takes the shear theta explanation text from the resources, not a torsion-specific
			// one.
			TableColumnDefinition thetaColumn = new TableColumnDefinition("theta", "θ", new AngleConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_ShearThetaExplanation);

			//definition of table columns
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>();
			// The order of this list is the column order passed to SimpleTable.
			columnDefinitions.Add(akColumn);
			columnDefinitions.Add(ukColumn);
			columnDefinitions.Add(teColumn);
			columnDefinitions.Add(aswColumn);
			columnDefinitions.Add(aslColumn);
			columnDefinitions.Add(aspColumn);
			columnDefinitions.Add(thetaColumn);

			//inicalziation of list with data source
			List<object> datasource = new List<object>();
			// The result is added even if it is null, so datasource always holds exactly one item
			// and the table has a single row.
			datasource.Add(actResults);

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
