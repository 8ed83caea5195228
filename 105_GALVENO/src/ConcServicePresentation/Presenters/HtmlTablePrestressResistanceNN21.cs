/*
 * Builds a single-row fatigue check table for one reinforcement point, with the same seven columns
 * as the general prestress resistance table. The stress ranges and the calculated and limiting
 * values are formatted with StressConverter. The two check values use CheckValueConverter, and the
 * result column uses CheckResultConverter. The IReinforcementFatiguePoint passed in is the only
 * row, so every column draws its value from it.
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
    public class HtmlTablePrestressResistanceNN21 : HtmlTable
    {
        /// <summary>
        /// Stored as given and placed as the single row each time Table is called.
        /// </summary>
        private IReinforcementFatiguePoint reinforcementFatiguePoint;

        public HtmlTablePrestressResistanceNN21(ResourceDictionary resources, IReinforcementFatiguePoint reinforcementFatiguePoint)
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

            // Both the calculated and limit columns reuse the same base header text, marked apart
            // only by the calc and lim subscripts.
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

            // These two check columns are formatted by CheckValueConverter rather than by the
            // StressConverter used for the stress values.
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

            // The five-argument overload puts null in fourth position, so the explanation text is
            // the fifth argument here.
            var statusColumn = new TableColumnDefinition(
                "Result",
                Resources.DictionaryConcreteResultsString_ConcreteCheck,
                new CheckResultConverter(),
                null,
                Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Column order follows insertion: stress ranges, calculated and limit values, check
            // values, and the result last.
            var columns = new List<TableColumnDefinition>();
            columns.Add(deltaSigmaNColumn);
            columns.Add(deltaSigmaNEquColumn);
            columns.Add(valueColumn);
            columns.Add(limitColumn);
            columns.Add(valueCheckColumn);
            columns.Add(limitCheckColumn);
            columns.Add(statusColumn);

            // The single row is the point object itself, not values copied out of it.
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
