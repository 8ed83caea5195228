/*
 * Builds the columns of a one-row HTML table that shows the span, depth and ratio values of a
 * span-to-depth deflection check for one result. The constructor only stores the result, and
 * Table() reads it later. Table() pairs eight column definitions with a row list that holds that
 * result and passes both to SimpleTable. Header labels and explanation texts come from the
 * Resources supplied through the base class.
 */
using System.Collections.Generic;

using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    public class HtmlTableCheckByLimitSpanToDepthEC2 : HtmlTable
    {
        /// <summary>
        /// This is read only when Table() runs, so the row shows whatever state the result has at
        /// that moment.
        /// </summary>
        private IResSLSDeflectionCheckByLimitSpanToDepthEC2 actResult;

        public HtmlTableCheckByLimitSpanToDepthEC2(IResSLSDeflectionCheckByLimitSpanToDepthEC2 actResult, System.Windows.ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            TableColumnDefinition ln = new TableColumnDefinition("L", ProtocolHelpersCs.WriteSubscriptValue("l", "n"), new PLConverter(), Resources.DictionaryConcreteResultsString_DeflectionLnExplanation, true);
            TableColumnDefinition leff = new TableColumnDefinition("Leff", ProtocolHelpersCs.WriteSubscriptValue("l", "eff"), new PLConverter(), Resources.DictionaryConcreteResultsString_DeflectionLeffExplanation, true);
            TableColumnDefinition d = new TableColumnDefinition("D", "d", new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationEffectiveDepth, true);
            // K is given a null converter, so unlike the columns around it this definition
            // supplies no converter for its value.
            TableColumnDefinition k = new TableColumnDefinition("K", "K", null, Resources.DictionaryConcreteResultsString_DeflectionKExplanation, true);
            TableColumnDefinition rot = new TableColumnDefinition("Rot", "ρ", new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DeflectionRoExplanation, true);
            TableColumnDefinition ro = new TableColumnDefinition("Ro", ProtocolHelpersCs.WriteSubscriptValue("ρ", "0"), new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DeflectionRo0Explanation, true);
            TableColumnDefinition roc = new TableColumnDefinition("Roc", "ρ'", new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DeflectionRo_Explanation, true);
            // This definition passes null in the fourth position and the explanation text last,
            // which is a different argument layout from the seven columns above.
            TableColumnDefinition sigmas = new TableColumnDefinition("Sigmas", ProtocolHelpersCs.WriteSubscriptValue("σ", "s"), new StressConverter(), null, Resources.DictionaryConcreteResultsString_DeflectionSigmasExplanation);


            // The order of the Add calls below is the order of the list that SimpleTable receives,
            // so moving a call moves that column.
            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();

            cols.Add(ln);
            cols.Add(leff);
            cols.Add(d);
            cols.Add(k);
            cols.Add(rot);
            cols.Add(ro);
            cols.Add(roc);
            cols.Add(sigmas);

            // The row list holds only the one stored result, so the table has a single data row.
            List<object> linesResult = new List<object>();
            linesResult.Add(actResult);

            if (linesResult.Count == 0)
                return null;

            return new SimpleTable(linesResult, cols);
        }
    }
}
