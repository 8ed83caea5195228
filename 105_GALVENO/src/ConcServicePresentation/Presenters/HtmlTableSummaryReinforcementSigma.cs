/*
 * Builds a one-row summary table for the reinforcement stress check of one SLS combination. The
 * constructor keeps the combination result, and Table() wraps it in a SummaryReinforcementSigmaVM
 * row with eleven column definitions, each keyed by the name of a property to show. The force
 * tooltips come from HtmlTableSummaryCrackWidth.GetForcesTooltip and follow the combination type.
 * Every call builds new columns and a new row from the stored result.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.Analysis;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa;
using Translation = PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Table() shows the stored result through a SummaryReinforcementSigmaVM row; the
    /// ResourceDictionary only goes to the HtmlTable base.
    /// </summary>
    public class HtmlTableSummaryReinforcementSigma: HtmlTable
    {
        /// <summary>
        /// Assigned only in the constructor and read on every Table() call.
        /// </summary>
        private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
        
        public HtmlTableSummaryReinforcementSigma(ResourceDictionary resources, ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        public override SimpleTable Table()
        {
            string titleToolTip;
            string FxToolTip;
            string FyToolTip;

            // The outs arrive in N, My, Mz order, so titleToolTip is the N tooltip, FxToolTip the
            // My tooltip and FyToolTip the Mz tooltip.
            HtmlTableSummaryCrackWidth.GetForcesTooltip(resSLSCrackWidthOneCombiEC2.CombiType, out titleToolTip, out FxToolTip, out FyToolTip);

            // nameof yields only the bare property name, so the CrackWidthResultVM prefix does not
            // bind these keys to that type; the row given to the table is a
            // SummaryReinforcementSigmaVM.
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
            
            // Fp uses ForceConverter like N but, unlike the three internal force columns, gets no
            // converter parameter.
            TableColumnDefinition tcdFp = new TableColumnDefinition(nameof(SummaryReinforcementSigmaVM.Fp),
                                                                    ProtocolHelpersCs.WriteSubscriptValue("F", "p"),
                                                                    new ForceConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaFp);

            // A_s is formatted with PLLConverter, which no other column in these tables uses.
            TableColumnDefinition tcdAs = new TableColumnDefinition(nameof(SummaryReinforcementSigmaVM.As),
                                                                    ProtocolHelpersCs.WriteSubscriptValue("A", "s"),
                                                                    new PLLConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaAs);

            // The stress column and its limit column both use StressConverter, so the two show the
            // same units; change them together if they must compare directly.
            TableColumnDefinition tcdDeltaSigma = new TableColumnDefinition(nameof(SummaryReinforcementSigmaVM.DeltaSigma),
                                                                    ProtocolHelpersCs.WriteSubscriptValue("σ", "s"),
                                                                    new StressConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationTableReinforcementSigma);

            // The limit column shares the tooltip text of the σ_s column above.
            TableColumnDefinition tcdLimDeltaSigma = new TableColumnDefinition(nameof(SummaryReinforcementSigmaVM.LimDeltaSigma),
                                                                    ProtocolHelpersCs.WriteSubscriptValue("σ", "lim"),
                                                                    new StressConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationTableReinforcementSigma);

            // Its tooltip is the reinforcement stress limit text, whereas the tensile tables use
            // the general exploitation explanation for this column.
            TableColumnDefinition tcdCheckValue = new TableColumnDefinition(nameof(CrackWidthResultVM.CheckValue),
                                                                    Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation,
                                                                    new CheckValueConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaLim);

            TableColumnDefinition tcdLimitCheckValue = new TableColumnDefinition(nameof(CrackWidthResultVM.LimitCheckValue),
                                                                    Translation.Resources.DictionaryConcreteResultsString_ConcreteLimit,
                                                                    new CheckValueConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);

            TableColumnDefinition tcdResult = new TableColumnDefinition(nameof(CrackWidthResultVM.Result),
                                                                        Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck,
                                                                        new CheckResultConverter(), null, Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Only N, My and Mz get a converter parameter, each the name of its own component.
            tcdN.ConverterParameter = "N";
            tcdMy.ConverterParameter = "My";
            tcdMz.ConverterParameter = "Mz";

            // The eleven columns are the shared force and check columns with Fp, As and the two
            // stress columns placed between them.
            List<TableColumnDefinition> arrTableColumnDef = new List<TableColumnDefinition>
            {
                tcdCombiType,
                tcdN,
                tcdMy,
                tcdMz,
                tcdFp,
                tcdAs,
                tcdDeltaSigma,
                tcdLimDeltaSigma,
                tcdCheckValue,
                tcdLimitCheckValue,
                tcdResult
            };

            List<object> userChecks = new List<object>();

            // One fresh view model around the stored result per call forms the table's only row.
            userChecks.Add(new SummaryReinforcementSigmaVM(resSLSCrackWidthOneCombiEC2));

            if (userChecks.Count == 0)
                return null;
            return new SimpleTable(userChecks, arrTableColumnDef);

        }
    }
}
