/*
 * Builds a one-row HTML protocol table for a deflection check by limit span-to-depth ratio.
 * Table() defines eight columns and passes them to SimpleTable with the stored result as the only
 * row. Each column pairs a key, a header label, a unit converter and an explanation text from the
 * resource dictionary. The result given to the constructor is read only when Table() runs.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using CI.Common.UnitConverters;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	/// <summary>
	/// HTML report of IResSLSDeflectionCheckByLimitSpanToDepthSIA.
	/// Shows detailed values - ln, leff, d, K, ρ, ρ0, ρ', σs.
	/// </summary>
	public class HtmlTableCheckByLimitSpanToDepthSIA : HtmlTable
	{
		/// <summary>
		/// The result shown as the table's single row. It is set once in the constructor and not
		/// changed afterwards.
		/// </summary>
		private IResSLSDeflectionCheckByLimitSpanToDepthSIA actResult;

		public HtmlTableCheckByLimitSpanToDepthSIA(IResSLSDeflectionCheckByLimitSpanToDepthSIA actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		#region Overrides from Table abstract class
		/// <summary>
		/// Creates a table with data.
		/// </summary>
		public override SimpleTable Table()
		{
			// WriteSubscriptValue builds headers with subscripts, such as l with subscript n. The
			// three length columns share PLConverter, and the three ρ columns share
			// CheckValueConverter.
			var columnDefinitionL = new TableColumnDefinition("L", ProtocolHelpersCs.WriteSubscriptValue("l", "n"), new PLConverter(), Resources.DictionaryConcreteResultsString_DeflectionLnExplanation, true);
            var columnDefinitionLeff = new TableColumnDefinition("Leff", ProtocolHelpersCs.WriteSubscriptValue("l", "eff"), new PLConverter(), Resources.DictionaryConcreteResultsString_DeflectionLeffExplanation, true);
            var columnDefinitionD = new TableColumnDefinition("D", "d", new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationEffectiveDepth, true);
            // K is the only column in this table created with a null converter.
            var columnDefinitionK = new TableColumnDefinition("K", "K", null, Resources.DictionaryConcreteResultsString_DeflectionKExplanation, true);
            var columnDefinitionRot = new TableColumnDefinition("Rot", "ρ", new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DeflectionRoExplanation, true);
            var columnDefinitionRo = new TableColumnDefinition("Ro", ProtocolHelpersCs.WriteSubscriptValue("ρ", "0"), new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DeflectionRo0Explanation, true);
            var columnDefinitionRoc = new TableColumnDefinition("Roc", "ρ'", new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DeflectionRo_Explanation, true);
            // Unlike the columns above, σs passes null in the fourth position, puts its
            // explanation fifth and has no trailing true.
            var columnDefinitionSigmas = new TableColumnDefinition("Sigmas", ProtocolHelpersCs.WriteSubscriptValue("σ", "s"), new StressConverter(), null, Resources.DictionaryConcreteResultsString_DeflectionSigmasExplanation);

            List<TableColumnDefinition> columnList = new List<TableColumnDefinition>
			{
				columnDefinitionL,
				columnDefinitionLeff,
				columnDefinitionD,
				columnDefinitionK,
				columnDefinitionRot,
				columnDefinitionRo,
				columnDefinitionRoc,
				columnDefinitionSigmas
			};
			// The result object itself forms the only row, and the list is typed dynamic.
			List<dynamic> rows = new List<dynamic>
			{
				actResult
			};

			// One entry was added just above, so the count is 1 and the SimpleTable branch is
			// taken.
			if (rows.Count == 0)
			{
				return null;
			}
			else
			{
				return new SimpleTable(rows, columnList);
			}
		}
		#endregion
	}
}
