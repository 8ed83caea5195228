/*
 * Builds the HTML protocol table of reinforcement points for one stress-limitation result. Table()
 * defines eleven fixed-header columns covering the check type, bar index, y and z coordinates, N,
 * My, Mz, the stress and its limit, exploitation and the check result. Rows come from the result's
 * ListOfResultExtremeCombinationPoints filtered by CssCompModelAttribute.Steel and the annex code,
 * and each is wrapped in a ReinforcementStressLimitationResultVM. The columns match those of the
 * tendon table except for the index column's header and explanation. Table() returns null when the
 * query yields no points.
 */
using System.Collections.Generic;
namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableReinforcementStressLimitationResult : UI.Common.HtmlProtocol.HtmlTable
	{
		private Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 resSLSStressLimitationEC2;
		private Services.Setup.NationalAnnexCode annexCode;

		public HtmlTableReinforcementStressLimitationResult(System.Windows.ResourceDictionary resources, Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 resSLSStressLimitationEC2, Services.Setup.NationalAnnexCode annexCode) : base(resources)
		{
			this.resSLSStressLimitationEC2 = resSLSStressLimitationEC2;
			this.annexCode = annexCode;
		}

		public override UI.Common.HtmlProtocol.SimpleTable Table()
		{
			UI.Common.HtmlProtocol.TableColumnDefinition typeOfCheckColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("TypeOfCheck", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteTypeOfCheck, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteTypeOfCheck);
			// The point index column is headed as the reinforcement bar and has no converter.
			UI.Common.HtmlProtocol.TableColumnDefinition pointIndexColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("PointIndex", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteReinforcementBar, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteReinforcementBar);
			UI.Common.HtmlProtocol.TableColumnDefinition yColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Y", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("y", "i"), new CI.Common.UnitConverters.PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationYiCoordination);
			UI.Common.HtmlProtocol.TableColumnDefinition zColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Z", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("z", "i"), new CI.Common.UnitConverters.PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationZiCoordination);
			UI.Common.HtmlProtocol.TableColumnDefinition nColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("N", "N", new CI.Common.UnitConverters.ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSNForce);
			UI.Common.HtmlProtocol.TableColumnDefinition myColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("My", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new CI.Common.UnitConverters.BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSMyMoment);
			UI.Common.HtmlProtocol.TableColumnDefinition mzColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Mz", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new CI.Common.UnitConverters.BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSMzMoment);
			UI.Common.HtmlProtocol.TableColumnDefinition stressColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Stress", "σ", new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSStress);
			UI.Common.HtmlProtocol.TableColumnDefinition limStressColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("LimStress", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("σ", "lim"), new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSStressLim);
			// The exploitation value uses CheckValueConverter, the same as in the concrete fibre
			// and tendon tables.
			var duColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CI.Common.UnitConverters.CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			// The Result column shows the check outcome through CheckResultConverter, using the
			// five-argument overload with null fourth.
			var statusColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck, new UI.Services.Concrete.ServicePoint.Results.Converters.CheckResultConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// Each force and moment column gets its own key as the converter parameter. The
			// coordinate and stress columns get none.
			nColumnDef.ConverterParameter = "N";
			myColumnDef.ConverterParameter = "My";
			mzColumnDef.ConverterParameter = "Mz";
			// The order of this list sets the column order. The two coordinate columns come before
			// the three internal-force columns.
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
			// The Steel attribute limits the query to reinforcement points. The annex code goes
			// both to the query and to every row view model, so both see the same code.
			foreach (var item in resSLSStressLimitationEC2.ListOfResultExtremeCombinationPoints(Services.Concrete.SectionModel.CssCompModelAttribute.Steel, annexCode))
			{
				rowViewModels.Add(new ReinforcementStressLimitationResultVM(item, annexCode));
			}
			// No reinforcement points means no table. Null is returned, not an empty SimpleTable.
			if (rowViewModels.Count == 0)
				return null;
			return new UI.Common.HtmlProtocol.SimpleTable(rowViewModels, columns);
		}
	}
}
