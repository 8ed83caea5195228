/*
 * Builds a one-row HTML summary table for a whole stress-limitation result. Table() defines eight
 * columns: check type, component type, component index, stress, limit stress, exploitation, limit
 * exploitation and result. It wraps the entire result, not a list of points, in a single
 * SummaryStressLimitationVM together with the annex code. The header of the component index column
 * is computed from the result's Extremes. The other headers are fixed resource strings.
 */
using System.Collections.Generic;
namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableSummaryStressLimitation : UI.Common.HtmlProtocol.HtmlTable
	{
		private Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 resSLSStressLimitationEC2;
		private Services.Setup.NationalAnnexCode annexCode;

		public HtmlTableSummaryStressLimitation(System.Windows.ResourceDictionary resources, Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 resSLSStressLimitationEC2, Services.Setup.NationalAnnexCode annexCode) : base(resources)
		{
			this.resSLSStressLimitationEC2 = resSLSStressLimitationEC2;
			this.annexCode = annexCode;
		}

		public override UI.Common.HtmlProtocol.SimpleTable Table()
		{
			// This uses the same converter as the decisive fibre table but with the key
			// "HeaderValueStressLimitationSummaryTable". The same Extremes can therefore give a
			// different header text here.
			string typeOfCheck = new UI.Services.Concrete.ServicePoint.Results.Converters.AddPhaseToOutputConveter().Convert(new object[] { resSLSStressLimitationEC2.Extremes }, null, "HeaderValueStressLimitationSummaryTable", null) as string;
			var typeOfCheckColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("TypeOfCheck", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteTypeOfCheck, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteTypeOfCheck);
			// This definition is keyed "ComponentType" despite the variable name. Its values pass
			// through StressLimitationEC2ComponentTypeConvertor.
			var pointIndexColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("ComponentType", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteComponentType, new UI.Services.Concrete.ServicePoint.Results.Converters.StressLimitationEC2ComponentTypeConvertor(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteComponentType);
			var componentIndex = new UI.Common.HtmlProtocol.TableColumnDefinition("ComponentIndex", typeOfCheck, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteIndex);
			var stressColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Stress", "σ", new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSStress);
			// The limit stress is keyed "LimitStress" here, whereas the per-point tables use
			// "LimStress".
			var limStressColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("LimitStress", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("σ", "lim"), new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSStressLim);
			var duValue = new UI.Common.HtmlProtocol.TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CI.Common.UnitConverters.CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			// The limit exploitation column shares CheckValueConverter with the exploitation
			// column, so both values are formatted the same way.
			var duLimitValue = new UI.Common.HtmlProtocol.TableColumnDefinition("LimitCheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteLimit, new CI.Common.UnitConverters.CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			var statusColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck, new UI.Services.Concrete.ServicePoint.Results.Converters.CheckResultConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// No column here sets a ConverterParameter, because the table has no force or moment
			// columns.
			var columns = new List<UI.Common.HtmlProtocol.TableColumnDefinition> {
				typeOfCheckColumnDef,
				pointIndexColumnDef,
				componentIndex,
				stressColumnDef,
				limStressColumnDef,
				duValue,
				duLimitValue,
				statusColumnDef
			};

			var rowViewModels = new List<object>();
			// There is exactly one row, built from the whole result together with the annex code.
			rowViewModels.Add(new SummaryStressLimitationVM(resSLSStressLimitationEC2, annexCode));
			if (rowViewModels.Count == 0)
				return null;
			return new UI.Common.HtmlProtocol.SimpleTable(rowViewModels, columns);
		}
	}
}
