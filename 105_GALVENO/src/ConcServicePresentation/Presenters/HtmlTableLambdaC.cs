/*
 * Builds a single-row table of λc fatigue coefficients for one combination result: the four
 * components λc0, λc1, λc23 and λc4, followed by the combined λc. Each column pairs a subscripted
 * header with CoeffConverter formatting and an explanation text from the resource dictionary. The
 * result object itself is the only row, so every column reads its value from that one object.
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
    public class HtmlTableLambdaC : HtmlTable
    {
        private ResFatigueOneCombiEC2 resFatigueOneCombi;

        public HtmlTableLambdaC(ResourceDictionary resources, ResFatigueOneCombiEC2 resFatigueOneCombi)
            : base(resources)
        {
            this.resFatigueOneCombi = resFatigueOneCombi;
        }

        public override SimpleTable Table()
        {
            // The first argument identifies the column's value on each row object, in the same way
            // the force table's columns use FatigueInternalForce property names.
            var LamdC0Col = new TableColumnDefinition(
                "LambdaC0",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "c0"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac0);

            var LamdC1Col = new TableColumnDefinition(
                "LambdaC1",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "c1"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac1);

            var LamdC23Col = new TableColumnDefinition(
                "LambdaC23",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "c23"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac23);

            var LamdC4Col = new TableColumnDefinition(
                "LambdaC4",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "c4"),
                new CoeffConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac4);

            var LamdCCol = new TableColumnDefinition(
                "LambdaC",
                ProtocolHelpersCs.WriteSubscriptValue("λ", "c"),
                new CoeffConverter(),
                Resources.AddDataENDictionary_ExplanationCoeffFatigueRailway_NN114_LambdaC);

            // List order sets the printed column order, with the combined λc last after its four
            // components.
            var columns = new List<TableColumnDefinition>();
            columns.Add(LamdC0Col);
            columns.Add(LamdC1Col);
            columns.Add(LamdC23Col);
            columns.Add(LamdC4Col);
            columns.Add(LamdCCol);

            // The table has exactly one row, and that row holds the whole result object rather
            // than values extracted from it.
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
