/*
 * Builds a single-row table of λs fatigue coefficients for one combination result: λs1 to λs4,
 * followed by the combined λs. The explanation texts come from the railway group of resource
 * entries. Every column uses CoeffConverter and a subscripted λ header. The result object is
 * passed in unchanged as the only row, and each column takes its value from it.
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
    public class HtmlTableLambdaSRailway : HtmlTable
    {
        /// <summary>
        /// Held as given and added as the table's row, and it is read only when Table is called.
        /// </summary>
        private ResFatigueOneCombiEC2 resFatigueOneCombi;

        public HtmlTableLambdaSRailway(ResourceDictionary resources, ResFatigueOneCombiEC2 resFatigueOneCombi)
            : base(resources)
        {
            this.resFatigueOneCombi = resFatigueOneCombi;
        }

        public override SimpleTable Table()
        {
            // The first argument identifies the column's value on the row object, and the second
            // builds the λ header with its subscript.
            var LamdS1Col = new TableColumnDefinition(
                "LambdaS1",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "s1"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas1);

            var LamdS2Col = new TableColumnDefinition(
                "LambdaS2",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "s2"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas2);

            var LamdS3Col = new TableColumnDefinition(
                "LambdaS3",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "s3"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas3);

            var LamdS4Col = new TableColumnDefinition(
                "LambdaS4",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "s4"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas4);

            var LamdSCol = new TableColumnDefinition(
                "LambdaS",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "s"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas);

            // Columns appear in list order, so the combined λs follows its four components.
            var columns = new List<TableColumnDefinition>();
            columns.Add(LamdS1Col);
            columns.Add(LamdS2Col);
            columns.Add(LamdS3Col);
            columns.Add(LamdS4Col);
            columns.Add(LamdSCol);

            // One row only, holding the complete result object.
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
