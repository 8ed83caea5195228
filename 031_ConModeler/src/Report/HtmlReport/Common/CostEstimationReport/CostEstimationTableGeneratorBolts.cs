/*
 * Builds the bolt assembly cost table. PrepareCostResults merges the bolt cost items into one row
 * per name. GetCostTableColumnDefinitions supplies four columns that bind by property name to the
 * fields of those rows. Both methods read reportData, inherited from the base class, for the
 * culture, the unit settings and the mass conversion factor.
 */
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
using GALVENO;

namespace ConModeler.Report.HtmlReport.Common.CostEstimationReport
{
    class CostEstimationTableGeneratorBolts : CostEstimationTableGeneratorBase
    {
        /// <summary>
        /// Raw items supplied by the caller. Several may share a name, and those are merged into a
        /// single row.
        /// </summary>
        private IList<CostEstimationItemBolt> boltCosts;
        private SpecialCharactersConverter scc = new SpecialCharactersConverter();
        private CoeffConverter cc = new CoeffConverter();
        public CostEstimationTableGeneratorBolts(IList<CostEstimationItemBolt> boltCosts, string tableTitle) : base(tableTitle)
        {
            this.boltCosts = boltCosts;
        }
        internal override IEnumerable<object> PrepareCostResults()
        {
            // The group clause keeps groups in the order their names first appear, so the rows
            // follow the input order. An empty list gives an empty table.
            var groupedBolt = from c in boltCosts group c by c.Name;
            var boltResults = new List<CostEstimationReportItemBoltSteel>();
            foreach (var boltResult in groupedBolt)
            {
                boltResults.Add(new CostEstimationReportItemBoltSteel()
                {
                    Name = boltResult.Key,
                    TotalWeight = boltResult.Sum(c => c.TotalWeight) * reportData.MassConversionFactor,
                    UnitCost = (boltResult.FirstOrDefault().UnitCost / reportData.MassConversionFactor),
                    Cost = boltResult.Sum(c => c.Cost)
                });
            }
            return boltResults;
        }
        internal override IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions()
        {
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            // nameof keeps each column bound to the matching row property. The text column uses
            // the special-character converter, and each numeric column pairs the coefficient
            // converter with its own unit setting.
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemBoltSteel.Name), Resources.GetString("BoltAssembly", reportData.CultureInfo), this.scc));
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemBoltSteel.TotalWeight), Resources.GetString("TotalWeight", reportData.CultureInfo), this.cc, reportData.CuhMass) { Width = new GridLength(100), HorizontalAlignment = System.Windows.HorizontalAlignment.Center });
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemBoltSteel.UnitCost), Resources.GetString("UnitCost", reportData.CultureInfo), this.cc, reportData.CuhCostWeight) { Width = new GridLength(100), HorizontalAlignment = System.Windows.HorizontalAlignment.Center });
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemBoltSteel.Cost), Resources.GetString("Cost", reportData.CultureInfo), this.cc, reportData.CuhCost) { Width = new GridLength(100), HorizontalAlignment = System.Windows.HorizontalAlignment.Center });
            return columns;
        }
    }
}
