/*
 * Builds the HTML table of EC2 shear joint forces and resistances for one combination, with one
 * row for each entry of the stored result's JointResults. It uses the same row data and columns as
 * the joint code table but leaves out the β column. That gives nine columns: name, vEdi, c, μ,
 * vRdci, vRdsi, vRdi, limit and check outcome. The result is stored at construction and read only
 * inside Table, which returns null when there are no joints.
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
	public class HtmlTableShearJointsForcesEc2 : HtmlTable
	{
		/// <summary>
		/// Set once by the constructor; Table reads JointResults from it on every call, so a null
		/// value fails there.
		/// </summary>
		private IResULSShearOneCombiEC2 actResult;

		public HtmlTableShearJointsForcesEc2(IResULSShearOneCombiEC2 actResult, ResourceDictionary resources)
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
			TableColumnDefinition vediColumn = new TableColumnDefinition("vedi", ProtocolHelpersCs.WriteSubscriptValue("v", "Edi"), new StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointVediExplanation);
			// The β column of the joint code table is absent here, so c directly follows vEdi.
			TableColumnDefinition cColumn = new TableColumnDefinition("c", "c", new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointCExplanation);
			TableColumnDefinition miColumn = new TableColumnDefinition("mi", "μ", new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointMiExplanation);
			TableColumnDefinition vrdcColumn = new TableColumnDefinition("vrdc", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdci"), new StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointVrdciExplanation);
			TableColumnDefinition vrdsColumn = new TableColumnDefinition("vrds", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdsi"), new StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointVrdsiExplanation);
			TableColumnDefinition vrdColumn = new TableColumnDefinition("vrdi", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdi"), new StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_JointVrdiExplanation);
			TableColumnDefinition limitColumn = new TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			// Only the check column passes null as the fourth argument and moves its explanation
			// to the fifth.
			TableColumnDefinition checkColumn = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			//definition of table columns
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>();
			columnDefinitions.Add(nameColumn);
			columnDefinitions.Add(vediColumn);
			columnDefinitions.Add(cColumn);
			columnDefinitions.Add(miColumn);
			columnDefinitions.Add(vrdcColumn);
			columnDefinitions.Add(vrdsColumn);
			columnDefinitions.Add(vrdColumn);
			columnDefinitions.Add(limitColumn);
			columnDefinitions.Add(checkColumn);

			//inicalziation of list with data source
			List<object> datasource = new List<object>();
			// Every joint result is added as a row; AddRange throws if JointResults is null, so
			// the stored result must provide a collection.
			datasource.AddRange(actResult.JointResults);

			//some results doesn't contain tabular data(only tex or text). If table doesn't contain data table is not added
			if (datasource.Count == 0)
			{
				// For example, a combination with zero joints gives Count 0 and no table object at
				// all, so callers must handle a null return.
				return null;
			}

			//generaton of table
			return new SimpleTable(datasource, columnDefinitions);
		}
	}
}
