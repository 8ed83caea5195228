/*
 * Builds the crack-width table with one row per load combination. Each combination result of the
 * expected type is wrapped in CrackWidthResultSIAVM, whose property names match the column binding
 * paths. Table returns null when no such results exist, so the caller gets no table rather than an
 * empty one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableCrackWidthResultSIA : HtmlTable
	{
		private ResSLSCrackWidthSIA resSLSCrackWidthSIA;

		public HtmlTableCrackWidthResultSIA(ResourceDictionary resources, ResSLSCrackWidthSIA resSLSCrackWidthSIA) : base(resources)
		{
			this.resSLSCrackWidthSIA = resSLSCrackWidthSIA;
		}

		public override SimpleTable Table()
		{
			var colCombinationType = new TableColumnDefinition("CombiType", Resources.DictionaryConcreteResultsString_CrackWidthCombination, new CombinationTypeCrackWidthConvertor(), null, Resources.DictionaryConcreteResultsSiaString_CrackWidthCombinationExplanationSIA);
			// The paths are flat (N, not Fd.N) because the view model exposes the force components
			// directly. ConverterParameter names the component being converted.
			var colNForce = new TableColumnDefinition("N", "N", new ForceConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSNForce, true) { ConverterParameter = "N" };
			var colMyMoment = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSMyMoment, true) { ConverterParameter = "My" };
			var colMzMoment = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSMzMoment, true) { ConverterParameter = "Mz" };
			var colSigmas_max = new TableColumnDefinition("Sigmas_max", ProtocolHelpersCs.WriteSubscriptValue("σ", "s"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_CrackWidthSigmasExplanation, true);
			var colSigmas_adm = new TableColumnDefinition("LimitStress", ProtocolHelpersCs.WriteSubscriptValue("σ", "s,adm"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_CrackWidthSigmasadmExplanation, true);
			var colExploitationReinf = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
			var colLimitExploitationReinf = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
			// No converter is needed, because the view model already returns the cracked-section
			// text as a formatted string.
			var colTypeOfCheck = new TableColumnDefinition("CrackedCrossSection", Resources.DictionaryConcreteResultsSiaString_CrackWidthTypeOfCheck, null, "", true);
			var colResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// The order of this list is the order of the columns in the table.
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
				colTypeOfCheck,
				colResult
			};

			List<object> collection = new List<object>();
			// OfType skips entries of other types and null entries, so only crack-width results
			// become rows.
			foreach (ResSLSCrackWidthOneCombiSIA res in resSLSCrackWidthSIA.CombiResults.OfType<ResSLSCrackWidthOneCombiSIA>())
			{
				collection.Add(new CrackWidthResultSIAVM(resources, res));
			}

			if (collection.Count == 0)
			{
				return null;
			}

			return new SimpleTable(collection, columns);
		}
	}
}
