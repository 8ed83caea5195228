/*
 * Builds the hole drilling table, which relates the hole drilling cost to the total bolt assembly
 * cost. PrepareCostResults sums the bolt items. If that total is nonzero, it returns one row
 * holding the formatted total, the ratio of drilling cost to that total, and the drilling cost
 * itself. GetCostTableColumnDefinitions lays out the three matching columns. Culture and unit
 * settings come from reportData on the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using ConModeler.ConnectionPlugIn.DataContract.ReportCreatorSettings;
using System.Windows;
using System.Windows.Controls;
using CI.GraphicModel.Common.Exceptions;
using CI.GraphicModel.Controls.Generic;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.Report.HtmlReport.Common.CostEstimationReport;
using System.Globalization;

namespace ConModeler.Report.HtmlReport.Common.CostEstimationReport
{
    class CostEstimationTableGeneratorHoleDrilling : CostEstimationTableGeneratorBase
    {
        /// <summary>
        /// Only each item's Cost is used here, summed into the bolt assembly total.
        /// </summary>
        private IList<CostEstimationItemBolt> boltCost;
        private double holeDrillingCost;
        private SpecialCharactersConverter scc = new SpecialCharactersConverter();
        private CoeffConverter cc = new CoeffConverter();
        private CheckValueConverter cvc = new CheckValueConverter();

        public CostEstimationTableGeneratorHoleDrilling(IList<CostEstimationItemBolt> boltCost, double holeDrillingCost, string tableTitle) : base(tableTitle)
        {
            this.boltCost = boltCost;
            this.holeDrillingCost = holeDrillingCost;
        }
        internal override IEnumerable<object> PrepareCostResults()
        {
            // With no bolts there is nothing to relate the drilling cost to, so the table gets no
            // rows, whatever holeDrillingCost holds.
            if (boltCost.Count == 0)
            {
                return new List<CostEstimationReportItemHoleDrilling>();
            }

            // The total still can be zero when bolts exist but are all zero cost; an empty table is
            // returned then as well.
            double boltAssemblyCost = boltCost.Sum(c => c.Cost);
            // This guard also keeps the ratio below from dividing by zero.
            if (boltAssemblyCost == 0)
            {
                return new List<CostEstimationReportItemHoleDrilling>();
            }

            // The total is turned into text with the same coefficient converter the cost columns
            // use, so that it can sit in the Name column, which is a text column.
            var roundBoltAssemblyCost = (string)cc.Convert(boltAssemblyCost, typeof(string),null, reportData.CultureInfo);

            return new List<CostEstimationReportItemHoleDrilling>
            {
                new CostEstimationReportItemHoleDrilling()
                {
                    Name = roundBoltAssemblyCost,
                    HoleDrillingCostEstimationPercentage = holeDrillingCost / boltAssemblyCost,
                    Cost = holeDrillingCost,
                }
            };
        }
        internal override IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions()
        {
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            // Here the Name column holds a number already formatted as text. So, unlike the name
            // columns of the other tables, it is left-aligned, carries the cost unit setting, and
            // has no fixed width.
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemHoleDrilling.Name), Resources.GetString("BoltAssemblyCost", reportData.CultureInfo), this.scc, reportData.CuhCost) { HorizontalAlignment = System.Windows.HorizontalAlignment.Left});
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemHoleDrilling.HoleDrillingCostEstimationPercentage), Resources.GetString("PercentageOfBoltAssemblyCost", reportData.CultureInfo), this.cvc) { HorizontalAlignment = System.Windows.HorizontalAlignment.Center });
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemHoleDrilling.Cost), Resources.GetString("Cost", reportData.CultureInfo), this.cc, reportData.CuhCost) { Width = new GridLength(100), HorizontalAlignment = System.Windows.HorizontalAlignment.Center });
            return columns;
        }
    }
}
