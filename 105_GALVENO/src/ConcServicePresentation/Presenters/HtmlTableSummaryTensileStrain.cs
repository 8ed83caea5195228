/*
 * Builds a one-row summary table for the concrete tensile strain check of one SLS combination. The
 * constructor keeps the combination result, and Table() wraps it in a SummaryTensileStrainVM row
 * with nine column definitions, each keyed by the name of a property to show. The force tooltips
 * come from HtmlTableSummaryCrackWidth.GetForcesTooltip and follow the combination type. The
 * layout matches the tensile stress table, except that the strain and its limit replace the
 * stresses.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.Analysis;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa;
using Translation = PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Table() renders the result passed at construction; the ResourceDictionary only goes to the
    /// HtmlTable base.
    /// </summary>
    public class HtmlTableSummaryTensileStrain : HtmlTable
    {
        /// <summary>
        /// Assigned only in the constructor and read on each Table() call.
        /// </summary>
        private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
        
        public HtmlTableSummaryTensileStrain(ResourceDictionary resources, ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        public override SimpleTable Table()
        {
            string titleToolTip;
            string FxToolTip;
            string FyToolTip;

            // The outs come in N, My, Mz order, so titleToolTip is the N tooltip, FxToolTip the My
            // tooltip and FyToolTip the Mz tooltip.
            HtmlTableSummaryCrackWidth.GetForcesTooltip(resSLSCrackWidthOneCombiEC2.CombiType, out titleToolTip, out FxToolTip, out FyToolTip);

            // Because nameof gives just the member name, these keys are plain strings; the row
            // they are read from is a SummaryTensileStrainVM, not a CrackWidthResultVM.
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
            
            // The strain and its limit share CoeffConverter, where the stress table uses
            // StressConverter, so both strain values are formatted alike.
            TableColumnDefinition tcdResultValue = new TableColumnDefinition(nameof(SummaryTensileStrainVM.ResultValue),
                                                                    ProtocolHelpersCs.WriteSubscriptValue("ε", "c"),
                                                                    new CoeffConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationTableTensileStrain);

            TableColumnDefinition tcdLimResultValue = new TableColumnDefinition(nameof(SummaryTensileStrainVM.LimResultValue),
                                                                    ProtocolHelpersCs.WriteSubscriptValue("ε", "c,lim"),
                                                                    new CoeffConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationTableTensileStrainLim);

            // The utilisation and its limit share CheckValueConverter, so the two are formatted
            // the same way.
            TableColumnDefinition tcdCheckValue = new TableColumnDefinition(nameof(CrackWidthResultVM.CheckValue),
                                                                    Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation,
                                                                    new CheckValueConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);

            TableColumnDefinition tcdLimitCheckValue = new TableColumnDefinition(nameof(CrackWidthResultVM.LimitCheckValue),
                                                                    Translation.Resources.DictionaryConcreteResultsString_ConcreteLimit,
                                                                    new CheckValueConverter(), Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);

            // As with the combination column, the tooltip argument is null and the explanation
            // goes through the five-argument constructor.
            TableColumnDefinition tcdResult = new TableColumnDefinition(nameof(CrackWidthResultVM.Result),
                                                                        Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck,
                                                                        new CheckResultConverter(), null, Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Only the three force columns get a converter parameter, each naming its own
            // component.
            tcdN.ConverterParameter = "N";
            tcdMy.ConverterParameter = "My";
            tcdMz.ConverterParameter = "Mz";

            // Exactly these nine definitions describe the single row.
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

            // A fresh view model around the stored result is the only row on each call.
            userChecks.Add(new SummaryTensileStrainVM(resSLSCrackWidthOneCombiEC2));

            if (userChecks.Count == 0)
                return null;
            return new SimpleTable(userChecks, arrTableColumnDef);

        }
    }
}
