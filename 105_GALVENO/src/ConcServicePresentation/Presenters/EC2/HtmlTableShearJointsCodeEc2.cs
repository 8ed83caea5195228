/*
 * Builds the HTML results table of EC2 shear joint checks for one combination, with one row for
 * each entry of the stored result's JointResults. Ten columns show the joint name, vEdi, β, c, μ,
 * vRdci, vRdsi, vRdi, the limit and the check outcome. The result object is passed in at
 * construction and read only when Table is called, so the rows reflect JointResults at that
 * moment. Stress values go through StressConverter, coefficients through CoeffConverter, and the
 * limit and outcome through the check converters. When there are no joints, Table returns null
 * instead of an empty table.
 */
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
	public class HtmlTableShearJointsCodeEc2 : HtmlTable
	{
		/// <summary>
		/// Set once by the constructor and read on every Table call; a null value fails at the
		/// JointResults access.
		/// </summary>
		private IResULSShearOneCombiEC2 actResult;

		public HtmlTableShearJointsCodeEc2(IResULSShearOneCombiEC2 actResult, ResourceDictionary resources)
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
			TableColumnDefinition nameColumn = new TableColumnDefinition("Name", PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointName, null, PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointNameExplanation, true);
			// The v columns share StressConverter, while β, c and μ below are plain coefficients
			// and use CoeffConverter instead.
			TableColumnDefinition vediColumn = new TableColumnDefinition("vedi", ProtocolHelpersCs.WriteSubscriptValue("v", "Edi"), new StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointVediExplanation);
			TableColumnDefinition betaColumn = new TableColumnDefinition("beta", "β", new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointBetaExplanation);
			TableColumnDefinition cColumn = new TableColumnDefinition("c", "c", new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointCExplanation);
			TableColumnDefinition miColumn = new TableColumnDefinition("mi", "μ", new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointMiExplanation);
			TableColumnDefinition vrdcColumn = new TableColumnDefinition("vrdc", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdci"), new StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointVrdciExplanation);
			TableColumnDefinition vrdsColumn = new TableColumnDefinition("vrds", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdsi"), new StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointVrdsiExplanation);
			TableColumnDefinition vrdColumn = new TableColumnDefinition("vrdi", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdi"), new StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointVrdiExplanation);
			TableColumnDefinition limitColumn = new TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			// Only the check column passes null as its fourth argument and moves its explanation
			// text to the fifth.
			TableColumnDefinition checkColumn = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			//definition of table columns
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>();
			// The columns are placed in this list in the order they are handed to SimpleTable,
			// from the name through the stress values to the limit and the outcome.
			columnDefinitions.Add(nameColumn);
			columnDefinitions.Add(vediColumn);
			columnDefinitions.Add(betaColumn);
			columnDefinitions.Add(cColumn);
			columnDefinitions.Add(miColumn);
			columnDefinitions.Add(vrdcColumn);
			columnDefinitions.Add(vrdsColumn);
			columnDefinitions.Add(vrdColumn);
			columnDefinitions.Add(limitColumn);
			columnDefinitions.Add(checkColumn);

			//inicalziation of list with data source
			List<object> datasource = new List<object>();
			// Each joint result becomes one row object; List.AddRange throws if JointResults is
			// null, so the result must supply a collection, even an empty one.
			datasource.AddRange(actResult.JointResults);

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
