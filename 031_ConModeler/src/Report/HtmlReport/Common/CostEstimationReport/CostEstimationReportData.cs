/*
 * Immutable bundle, filled once by its constructor, shared by all cost estimation table
 * generators. It holds the report culture, three fixed unit-header converters for cost-per-mass,
 * mass and cost columns, and the mass conversion factor.
 */
using ConModeler.Report.HtmlReport.Common.Tools;

namespace ConModeler.Report.HtmlReport.Common.CostEstimationReport
{
    internal class CostEstimationReportData
    {
        public CostEstimationReportData(System.Globalization.CultureInfo cultureInfo, CustomUnitHeaderConverter cuhCostWeight, CustomUnitHeaderConverter cuhMass, CustomUnitHeaderConverter cuhCost, double massConversionFactor)
        {
            CultureInfo = cultureInfo;
            CuhCostWeight = cuhCostWeight;
            CuhMass = cuhMass;
            CuhCost = cuhCost;
            MassConversionFactor = massConversionFactor;
        }

        public System.Globalization.CultureInfo CultureInfo { get; private set; }

        public CustomUnitHeaderConverter CuhCostWeight { get; private set; }

        public CustomUnitHeaderConverter CuhMass { get; private set; }

        public CustomUnitHeaderConverter CuhCost { get; private set; }

        /// <summary>
        /// The cost report sets this from the selected mass unit's Convert(1.0).
        /// </summary>
        public double MassConversionFactor { get; private set; }
    }
}
