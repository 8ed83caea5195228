/*
 * Builds a one-row summary table for a single combination's crack-width result. Unlike the
 * per-combination table, it binds the raw result object, so force columns use dotted paths into Fd
 * and there is no cracked-section column. isStaged is passed to SummaryCrackWidthSIAVM, which
 * supplies the stress column headers.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common;
using CI.Common.InternalForceCommon;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableSummaryCrackWidthSIA : HtmlTable
	{
		private ResSLSCrackWidthOneCombiSIA resSLSCrackWidthOneCombiSIA;
		/// <summary>
		/// Affects only the header text of the stress column.
		/// </summary>
		private bool isStaged;

		public HtmlTableSummaryCrackWidthSIA(ResourceDictionary resources, ResSLSCrackWidthOneCombiSIA resSLSCrackWidthOneCombiSIA, bool isStaged) : base(resources)
		{
			this.resSLSCrackWidthOneCombiSIA = resSLSCrackWidthOneCombiSIA;
			this.isStaged = isStaged;
		}

		public override SimpleTable Table()
		{
			// Example: when staged, the first stress header is Δσ with subscript p, otherwise σ
			// with subscript s. The limit header is σ with subscript s,adm in both cases.
			SummaryCrackWidthSIAVM summaryVM = new SummaryCrackWidthSIAVM(isStaged);
			var colCombinationType = new TableColumnDefinition("CombiType", Resources.DictionaryConcreteResultsString_CrackWidthCombination, new CombinationTypeCrackWidthConvertor(), null, Resources.DictionaryConcreteResultsSiaString_CrackWidthCombinationExplanationSIA);
			// Dotted path, because the bound object is the raw result and its forces sit under Fd.
			var colNForce = new TableColumnDefinition("Fd.N", "N", new ForceConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSNForce, true)
			{
				ConverterParameter = "N"
			};
			var colMyMoment = new TableColumnDefinition("Fd.My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSMyMoment, true)
			{
				ConverterParameter = "My"
			};
			var colMzMoment = new TableColumnDefinition("Fd.Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSMzMoment, true)
			{
				ConverterParameter = "Mz"
			};
			var colSigmas_max = new TableColumnDefinition("Sigmas_max", ProtocolHelpersCs.WriteSubscriptValue(summaryVM.ColumnHeaderTextFirstPart, summaryVM.ColumnHeaderTextSecondPart), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_CrackWidthSigmasExplanation, true);
			var colSigmas_adm = new TableColumnDefinition("LimitStress", ProtocolHelpersCs.WriteSubscriptValue(summaryVM.ColumnHeaderTextThirdPart, summaryVM.ColumnHeaderTextFourthPart), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_CrackWidthSigmasadmExplanation, true);
			var colExploitationReinf = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
			var colLimitExploitationReinf = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
			var colResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			var columns = new List<TableColumnDefinition>
			{
				colCombinationType,
				colNForce,
				colMyMoment,
				colMzMoment,
				colSigmas_max,
				colSigmas_adm,
				colExploitationReinf,
				colLimitExploitationReinf,
				colResult
			};

			List<object> collection = new List<object>();
			// The single row is the result object itself, so column paths must match its property
			// names. The list holds exactly one entry even when the result is null.
			collection.Add(resSLSCrackWidthOneCombiSIA);

			if (collection.Count == 0)
			{
				return null;
			}

			return new SimpleTable(collection, columns);
		}
	}
}
