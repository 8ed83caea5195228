/*
 * Builds a single-row fatigue check table for one reinforcement point. Two stress-range columns
 * and the calculated and limiting values are formatted with StressConverter. Two check values use
 * CheckValueConverter, and a final result column uses CheckResultConverter. The point object is
 * the table's only row, so all seven columns read from that one IReinforcementFatiguePoint.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTablePrestressResistance : HtmlTable
    {
        /// <summary>
        /// Accepts any IReinforcementFatiguePoint and adds it, as passed in, as the table's single
        /// row.
        /// </summary>
        private IReinforcementFatiguePoint reinforcementFatiguePoint;

        public HtmlTablePrestressResistance(ResourceDictionary resources, IReinforcementFatiguePoint reinforcementFatiguePoint)
            : base(resources)
        {
            this.reinforcementFatiguePoint = reinforcementFatiguePoint;
        }

        public override SimpleTable Table()
        {
            var deltaSigmaNColumn = new TableColumnDefinition(
                "DeltaSigmaRsk",
                ProtocolHelpersCs.WriteSubscriptValue("Δσ", "Rsk(N)"),
                new StressConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationDeltaSigmaRsk);

            var deltaSigmaNEquColumn = new TableColumnDefinition(
                "DeltaSigmaEqu",
                ProtocolHelpersCs.WriteSubscriptValue("Δσ", "S,equ(N)"),
                new StressConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationDeltaSigmaSequ);

            // The calculated and limit columns share the same base header and differ only by the
            // subscripts calc and lim.
            var valueColumn = new TableColumnDefinition(
                "CalculationValue",
                ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_ConcreteExploitation, "calc"),
                new StressConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationFatigueValueCalc);

            var limitColumn = new TableColumnDefinition(
                "LimitationValue",
                ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_ConcreteExploitation, "lim"),
                new StressConverter(),
                Resources.DictionaryConcreteResultsEc2_ExplanationFatigueValueLim);

            // Unlike the stress columns above, these two use CheckValueConverter, so they are not
            // formatted as stresses.
            var valueCheckColumn = new TableColumnDefinition(
                "CheckValue",
                Resources.DictionaryConcreteResultsString_ConcreteExploitation,
                new CheckValueConverter(),
                Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);

            var limitCheckColumn = new TableColumnDefinition(
                "LimitCheckValue",
                Resources.DictionaryConcreteResultsString_ConcreteLimit,
                new CheckValueConverter(),
                Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);

            // Uses a different constructor overload: null takes the fourth argument position and
            // the explanation text moves to the fifth.
            var statusColumn = new TableColumnDefinition(
                "Result",
                Resources.DictionaryConcreteResultsString_ConcreteCheck,
                new CheckResultConverter(),
                null,
                Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Seven columns in fixed order: the two stress ranges, the calculated and limit
            // values, the two check values, then the result.
            var columns = new List<TableColumnDefinition>();
            columns.Add(deltaSigmaNColumn);
            columns.Add(deltaSigmaNEquColumn);
            columns.Add(valueColumn);
            columns.Add(limitColumn);
            columns.Add(valueCheckColumn);
            columns.Add(limitCheckColumn);
            columns.Add(statusColumn);

            // One row holding the whole point object; the columns pick their values from it.
            var simpleTable = new List<object>();
            simpleTable.Add(reinforcementFatiguePoint);
            if (simpleTable.Count == 0)
            {
                return null;
            }

            return new SimpleTable(simpleTable, columns);
        }
    }
}
