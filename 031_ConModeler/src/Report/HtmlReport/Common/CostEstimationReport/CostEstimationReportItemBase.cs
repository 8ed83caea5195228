/*
 * Row types for cost estimation tables, each a set of plain settable properties. Every row has a
 * name and a cost. The bolt/steel row adds total weight and unit cost, and the hole-drilling row
 * adds a percentage. The weld row extends the bolt/steel row, adding throat thickness, leg size
 * and plate thickness.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

namespace ConModeler.Report.HtmlReport.Common.CostEstimationReport
{
    internal class CostEstimationReportItemBase
    {
        #region constructors

        public CostEstimationReportItemBase()
        {
        }

        #endregion

        public string Name { get; set; }

        public double Cost { get; set; }
    }

    internal class CostEstimationReportItemBoltSteel : CostEstimationReportItemBase
    {
        #region constructors

        public CostEstimationReportItemBoltSteel()
        {
        }

        #endregion

        public double TotalWeight { get; set; }

        public double UnitCost { get; set; }
    }

    internal class CostEstimationReportItemHoleDrilling : CostEstimationReportItemBase
    {
        #region constructors

        public CostEstimationReportItemHoleDrilling()
        {
        }

        #endregion

        public double HoleDrillingCostEstimationPercentage { get; set; }
    }

    /// <summary>
    /// Derives from the bolt/steel row rather than the base, so weld rows also carry TotalWeight
    /// and UnitCost.
    /// </summary>
    internal class CostEstimationReportItemWeld : CostEstimationReportItemBoltSteel
    {
        #region constructors

        public CostEstimationReportItemWeld()
        {
        }

        #endregion

        public double ThroatThickness { get; set; }

        public double LegSize { get; set; }

        public double PlateThickness { get; set; }
    }
}
