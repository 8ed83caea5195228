/*
 * Builds a single-row table of λs fatigue coefficients for one combination result: λs1 to λs4,
 * then the combined λs. The explanation texts are drawn from the road group of resource entries,
 * which is what separates this table from the railway one. Each column formats with CoeffConverter
 * under a subscripted λ header. The result object is the only row.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableLambdaSRoad : HtmlTable
    {
        /// <summary>
        /// Kept as passed in and used directly as the single table row when Table runs.
        /// </summary>
        private ResFatigueOneCombiEC2 resFatigueOneCombi;

        public HtmlTableLambdaSRoad(ResourceDictionary resources, ResFatigueOneCombiEC2 resFatigueOneCombi)
            : base(resources)
        {
            this.resFatigueOneCombi = resFatigueOneCombi;
        }

        public override SimpleTable Table()
        {
            // The first argument identifies which value of the row object fills the column, and
            // the last gives the explanatory text for the header.
            var LamdS1Col = new TableColumnDefinition(
                "LambdaS1",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "s1"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas1);

            var LamdS2Col = new TableColumnDefinition(
                "LambdaS2",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "s2"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas2);

            var LamdS3Col = new TableColumnDefinition(
                "LambdaS3",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "s3"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas3);

            var LamdS4Col = new TableColumnDefinition(
                "LambdaS4",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "s4"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas4);

            var LamdSCol = new TableColumnDefinition(
                "LambdaS",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "s"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas);

            // Insertion order is the displayed column order, with the combined λs placed last.
            var columns = new List<TableColumnDefinition>();
            columns.Add(LamdS1Col);
            columns.Add(LamdS2Col);
            columns.Add(LamdS3Col);
            columns.Add(LamdS4Col);
            columns.Add(LamdSCol);

            // Exactly one row, the result object itself rather than copied values.
            var simpleTable = new List<object>();
            simpleTable.Add(resFatigueOneCombi);

            if (simpleTable.Count == 0)
            {
                return null;
            }

            return new SimpleTable(simpleTable, columns);
        }
    }
}
