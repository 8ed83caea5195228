/*
 * Builds a one-row summary table that checks the stress increment Δσp of a single EC2 crack-width
 * combination against its limit. Table() fetches force tooltips for the combination type from
 * HtmlTableSummaryCrackWidth. It then defines nine columns: combination, N, My, Mz, Δσp and its
 * limit, utilisation, utilisation limit and verdict. These are filled from a SummaryDeltaSigmaVM
 * built on the stored result, and the layout matches the decompression table except for the two
 * checked-quantity columns.
 */
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableSummaryDeltaSigma : HtmlTable
    {
        /// <summary>
        /// Single combination result supplied at construction. Its CombiType drives the tooltips,
        /// and the whole object is handed to the row.
        /// </summary>
        private GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
        public HtmlTableSummaryDeltaSigma(System.Windows.ResourceDictionary resources, GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        public override SimpleTable Table()
        {
            string sN, sMy, sMz;
            // The tooltip texts vary with the combination type, so they must be obtained before
            // the N, My and Mz columns are created, which take them as their explanations.
            HtmlTableSummaryCrackWidth.GetForcesTooltip(this.resSLSCrackWidthOneCombiEC2.CombiType, out sN, out sMy, out sMz);
            TableColumnDefinition combicolumn = new TableColumnDefinition("CombiType", Resources.DictionaryConcreteResultsString_CrackWidthCombination, new CombinationTypeCrackWidthConvertor(), null, Resources.DictionaryConcreteResultsString_CrackWidthCombinationExplanation);

            TableColumnDefinition NColumn = new TableColumnDefinition("N", "N", new ForceConverter(), sN, true);
            TableColumnDefinition MyColumn = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), sMy, true);
            TableColumnDefinition MzColumn = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), sMz, true);
            // These two explanation texts come from
            // GALVENO.UI.Concrete.ServicePoint.Properties.Resources, not from the Resources used
            // by the other columns, so new wording for them belongs there. Both columns share
            // StressConverter, so the increment and its limit appear in the same unit.
            TableColumnDefinition dsigmaColumnn = new TableColumnDefinition("DeltaSigma", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "p"), new StressConverter(), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CrackWidthStressIncrementDecompressionState, true);
            TableColumnDefinition dsigmalimColumnn = new TableColumnDefinition("LimDeltaSigma", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "p,lim"), new StressConverter(), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CrackWidthLimitStressIncrementDecompressionState, true);
            TableColumnDefinition checkValueColumn = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            TableColumnDefinition limitCheckValueColumn = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            TableColumnDefinition resultColumn = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Each force column gets its own key as converter parameter. My and Mz use the same
            // BendMomentConverter type, so this parameter is what distinguishes them on the
            // converter side.
            NColumn.ConverterParameter = "N";
            MyColumn.ConverterParameter = "My";
            MzColumn.ConverterParameter = "Mz";
            // The order of additions is the left-to-right column order: combination, forces, Δσp
            // and its limit, then the three check columns.
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(combicolumn);
            columns.Add(NColumn);
            columns.Add(MyColumn);
            columns.Add(MzColumn);
            columns.Add(dsigmaColumnn);
            columns.Add(dsigmalimColumnn);
            columns.Add(checkValueColumn);
            columns.Add(limitCheckValueColumn);
            columns.Add(resultColumn);

            List<object> data = new List<object>();
            // Exactly one row is added, for the stored combination. Its values are computed from
            // that result when the row object is created.
            data.Add(new SummaryDeltaSigmaVM(this.resSLSCrackWidthOneCombiEC2));
            if (data.Count == 0)
                return null;
            return new SimpleTable(data, columns);
        }
    }
}
