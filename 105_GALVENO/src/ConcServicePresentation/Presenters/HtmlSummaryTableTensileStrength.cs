/*
 * Builds a one-row summary table for the concrete tensile stress check of one SLS combination. The
 * constructor keeps the combination result, and Table() wraps it in a SummaryTensileStrengthVM row
 * and pairs that row with nine column definitions, each keyed by the name of a property to show.
 * The force column tooltips come from HtmlTableSummaryCrackWidth.GetForcesTooltip, so they follow
 * the result's combination type. Each call to Table() builds new columns and a new row from the
 * stored result.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.Analysis;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa;
using Translation = PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Table() renders the result given at construction; the ResourceDictionary is only handed on
    /// to the HtmlTable base.
    /// </summary>
    public class HtmlSummaryTableTensileStrength : HtmlTable
    {
        /// <summary>
        /// Result of one SLS combination, assigned only in the constructor and read on every
        /// Table() call.
        /// </summary>
        private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
        
        public HtmlSummaryTableTensileStrength(ResourceDictionary resources, ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        public override SimpleTable Table()
        {
            string titleToolTip;
            string FxToolTip;
            string FyToolTip;

            // The outs arrive in N, My, Mz order, so titleToolTip holds the N tooltip, FxToolTip
            // the My tooltip and FyToolTip the Mz tooltip.
            HtmlTableSummaryCrackWidth.GetForcesTooltip(resSLSCrackWidthOneCombiEC2.CombiType, out titleToolTip, out FxToolTip, out FyToolTip);

            // nameof contributes only the bare member name, so these keys are plain strings and
            // the CrackWidthResultVM prefix does not tie them to that type; the row actually given
            // to the table is a SummaryTensileStrengthVM.
            TableColumnDefinition tcdCombiType = new TableColumnDefinition(nameof(CrackWidthResultVM.CombiType), 
                                                                  Translation.Resources.DictionaryConcreteResultsString_CrackWidthCombination, 
                                                                  new CombinationTypeCrackWidthConvertor(), 
                                                                  null, Translation.Resources.DictionaryConcreteResultsString_CrackWidthCombinationExplanation);

            TableColumnDefinition tcdN = new TableColumnDefinition(nameof(CrackWidthResultVM.N), "N", new ForceConverter(), titleToolTip);

            TableColumnDefinition tcdMy = new TableColumnDefinition(nameof(CrackWidthResultVM.My), 
                                                                    ProtocolHelpersCs.WriteSubscriptValue("M", "y"), 
                                                                    new BendMomentConverter(), FxToolTip);

            TableColumnDefinition tcdMz = new TableColumnDefinition(nameof(CrackWidthResultVM.Mz), 
                                                                    ProtocolHelpersCs.WriteSubscriptValue("M", "z"),
                                                                    new BendMomentConverter(), FyToolTip);
            
            // The stress and its limit share StressConverter, so the two values are formatted the
            // same way and can be read against each other.
            TableColumnDefinition tcdResultValue = new TableColumnDefinition(nameof(SummaryTensileStrengthVM.ResultValue),
                                                                    ProtocolHelpersCs.WriteSubscriptValue("σ", "c"),
                                                                    new StressConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationTableTensileStrength);

            TableColumnDefinition tcdLimResultValue = new TableColumnDefinition(nameof(SummaryTensileStrengthVM.LimResultValue),
                                                                    ProtocolHelpersCs.WriteSubscriptValue("σ", "c,lim"),
                                                                    new StressConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationTableTensileStrengthLim);

            // The utilisation and its limit share CheckValueConverter, so they are formatted
            // alike.
            TableColumnDefinition tcdCheckValue = new TableColumnDefinition(nameof(CrackWidthResultVM.CheckValue),
                                                                    Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation,
                                                                    new CheckValueConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);

            TableColumnDefinition tcdLimitCheckValue = new TableColumnDefinition(nameof(CrackWidthResultVM.LimitCheckValue),
                                                                    Translation.Resources.DictionaryConcreteResultsString_ConcreteLimit,
                                                                    new CheckValueConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);

            // Like the combination column, this column passes null as its tooltip and supplies its
            // explanation through the five-argument constructor.
            TableColumnDefinition tcdResult = new TableColumnDefinition(nameof(CrackWidthResultVM.Result),
                                                                        Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck,
                                                                        new CheckResultConverter(), null, Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Only the three force columns get a converter parameter, each the name of the
            // component it shows.
            tcdN.ConverterParameter = "N";
            tcdMy.ConverterParameter = "My";
            tcdMz.ConverterParameter = "Mz";

            // The table gets exactly these nine definitions for its single row.
            List<TableColumnDefinition> arrTableColumnDef = new List<TableColumnDefinition>
            {
                tcdCombiType,
                tcdN,
                tcdMy,
                tcdMz,
                tcdResultValue,
                tcdLimResultValue,
                tcdCheckValue,
                tcdLimitCheckValue,
                tcdResult
            };

            List<object> userChecks = new List<object>();

            // The single row is a view model built around the stored result; a fresh one is
            // created on every call.
            userChecks.Add(new SummaryTensileStrengthVM(resSLSCrackWidthOneCombiEC2));

            if (userChecks.Count == 0)
                return null;
            return new SimpleTable(userChecks, arrTableColumnDef);

        }
    }
}
