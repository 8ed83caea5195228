/*
 * Builds the HTML protocol table of prestressing tendon points for one stress-limitation result.
 * Table() defines eleven fixed-header columns: check type, tendon index, y and z coordinates, N,
 * My, Mz, the stress and its limit, exploitation and the check result. Rows come from
 * ListOfResultExtremeCombinationPoints filtered by CssCompModelAttribute.Tendon and the annex
 * code, and each is wrapped in a TendonStressLimitationResultVM. The layout matches the
 * reinforcement table except for the index column's header and explanation. Table() returns null
 * when there are no tendon points.
 */
using System.Collections.Generic;
namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableTendonStressLimitationResult : UI.Common.HtmlProtocol.HtmlTable
	{
		private Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 resSLSStressLimitationEC2;
		private Services.Setup.NationalAnnexCode annexCode;

		public HtmlTableTendonStressLimitationResult(System.Windows.ResourceDictionary resources, Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 resSLSStressLimitationEC2, Services.Setup.NationalAnnexCode annexCode) : base(resources)
		{
			// These two assignments are independent, so their order does not matter.
			this.annexCode = annexCode;
			this.resSLSStressLimitationEC2 = resSLSStressLimitationEC2;
		}

		public override UI.Common.HtmlProtocol.SimpleTable Table()
		{
			UI.Common.HtmlProtocol.TableColumnDefinition typeOfCheckColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("TypeOfCheck", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteTypeOfCheck, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteTypeOfCheck);
			// The index column is headed as the tendon and has no converter.
			UI.Common.HtmlProtocol.TableColumnDefinition pointIndexColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("PointIndex", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteTendon, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteTendon);
			// The y and z columns share PLConverter, with subscript-i symbol headers.
			UI.Common.HtmlProtocol.TableColumnDefinition yColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Y", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("y", "i"), new CI.Common.UnitConverters.PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationYiCoordination);
			UI.Common.HtmlProtocol.TableColumnDefinition zColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Z", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("z", "i"), new CI.Common.UnitConverters.PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationZiCoordination);
			// N uses ForceConverter, while My and Mz use BendMomentConverter.
			UI.Common.HtmlProtocol.TableColumnDefinition nColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("N", "N", new CI.Common.UnitConverters.ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSNForce);
			UI.Common.HtmlProtocol.TableColumnDefinition myColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("My", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new CI.Common.UnitConverters.BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSMyMoment);
			UI.Common.HtmlProtocol.TableColumnDefinition mzColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Mz", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new CI.Common.UnitConverters.BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSMzMoment);
			UI.Common.HtmlProtocol.TableColumnDefinition stressColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Stress", "σ", new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSStress);
			UI.Common.HtmlProtocol.TableColumnDefinition limStressColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("LimStress", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("σ", "lim"), new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSStressLim);
			var duColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CI.Common.UnitConverters.CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			// The Result column uses CheckResultConverter through the five-argument overload with
			// null fourth, the same as in the reinforcement table.
			var statusColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck, new UI.Services.Concrete.ServicePoint.Results.Converters.CheckResultConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// The converter parameters repeat each column's key and are set only on the force and
			// moment columns.
			nColumnDef.ConverterParameter = "N";
			myColumnDef.ConverterParameter = "My";
			mzColumnDef.ConverterParameter = "Mz";
			// The order of this list is the column order in the table.
			var columns = new List<UI.Common.HtmlProtocol.TableColumnDefinition> {
				typeOfCheckColumnDef,
				pointIndexColumnDef,
				yColumnDef,
				zColumnDef,
				nColumnDef,
				myColumnDef,
				mzColumnDef,
				stressColumnDef,
				limStressColumnDef,
				duColumnDef,
				statusColumnDef
			};

			var rowViewModels = new List<object>();
			// The Tendon attribute limits the query to tendon points. The same annex code is given
			// to the query and to each row.
			foreach (var item in resSLSStressLimitationEC2.ListOfResultExtremeCombinationPoints(GALVENO.Services.Concrete.SectionModel.CssCompModelAttribute.Tendon, annexCode))
			{
				// One row view model is created per returned point, in the order the query yields
				// them.
				rowViewModels.Add(new TendonStressLimitationResultVM(item, annexCode));
			}

			// An empty query result gives null instead of a table with headers only, so callers
			// must check for null.
			if (rowViewModels.Count == 0)
				return null;

			return new UI.Common.HtmlProtocol.SimpleTable(rowViewModels, columns);

		}
	}
}
