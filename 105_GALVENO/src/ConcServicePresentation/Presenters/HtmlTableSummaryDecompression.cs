/*
 * Builds a one-row summary table for the decompression check of a single EC2 crack-width
 * combination. Table() first asks HtmlTableSummaryCrackWidth for tooltips of the three internal
 * force components that fit the combination type. It then lays out nine columns: combination, N,
 * My, Mz, decompression distance and its limit, utilisation, utilisation limit and verdict. The
 * row values come from a SummaryDecompressionVM that wraps the stored result.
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
    public class HtmlTableSummaryDecompression : HtmlTable
    {
        /// <summary>
        /// Single combination result supplied at construction. Table() reads its CombiType for the
        /// tooltips and hands the whole object to the row.
        /// </summary>
        private GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
        public HtmlTableSummaryDecompression(System.Windows.ResourceDictionary resources, GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        public override SimpleTable Table()
        {
            string sN, sMy, sMz;
            // The tooltips depend on the combination type, so they are fetched on each call before
            // the force columns are built and then passed as those columns' explanation texts.
            HtmlTableSummaryCrackWidth.GetForcesTooltip(this.resSLSCrackWidthOneCombiEC2.CombiType, out sN, out sMy, out sMz);
            TableColumnDefinition combicolumn = new TableColumnDefinition("CombiType", Resources.DictionaryConcreteResultsString_CrackWidthCombination, new CombinationTypeCrackWidthConvertor(), null, Resources.DictionaryConcreteResultsString_CrackWidthCombinationExplanation);

            TableColumnDefinition NColumn = new TableColumnDefinition("N", "N", new ForceConverter(), sN, true);
            TableColumnDefinition MyColumn = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), sMy, true);
            TableColumnDefinition MzColumn = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), sMz, true);
            // The distance and its limit both go through PLConverter, so they display in the same
            // unit. The limit column gets its own explanation string, separate from the distance
            // column's.
            TableColumnDefinition dsigmaColumnn = new TableColumnDefinition("Dist", ProtocolHelpersCs.WriteSubscriptValue("d", "e"), new PLConverter(), Resources.DictionaryConcreteResultsString_CrackWidthDecompressionDistance, true);
            TableColumnDefinition dsigmalimColumn = new TableColumnDefinition("DistLim", ProtocolHelpersCs.WriteSubscriptValue("d", "e,lim"), new PLConverter(), Resources.DictionaryConcreteResultsString_CrackWidthLimitDecompressionDistance1992_2, true);
            TableColumnDefinition checkValueColumn = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            TableColumnDefinition limitCheckValueColumn = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            TableColumnDefinition resultColumn = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // The parameter repeats each column key. My and Mz share BendMomentConverter, so this
            // parameter is the only converter-side input that differs between those two columns.
            NColumn.ConverterParameter = "N";
            MyColumn.ConverterParameter = "My";
            MzColumn.ConverterParameter = "Mz";
            // List order fixes the columns from left to right: combination first, then the forces,
            // the checked distance and its limit, and finally utilisation, limit and verdict.
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(combicolumn);
            columns.Add(NColumn);
            columns.Add(MyColumn);
            columns.Add(MzColumn);
            columns.Add(dsigmaColumnn);
            columns.Add(dsigmalimColumn);
            columns.Add(checkValueColumn);
            columns.Add(limitCheckValueColumn);
            columns.Add(resultColumn);

            List<object> data = new List<object>();
            // Exactly one row is added, for the single stored combination.
            data.Add(new SummaryDecompressionVM(this.resSLSCrackWidthOneCombiEC2));
            if (data.Count == 0)
                return null;
            return new SimpleTable(data, columns);
        }
    }
}
