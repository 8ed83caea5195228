/*
 * Builds the steel cost table the same way as the bolt table. Items are merged into one row per
 * steel grade name, and weight and unit cost are rescaled by the mass factor from reportData on
 * the base class. Four columns are defined to match the row's properties. It reuses the bolt row
 * type, so both tables share the same row shape and column bindings.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.DataContract.ReportCreatorSettings;
using ConModeler.ConnectionPlugIn.DataContract.ModelData;
using System.Windows.Controls;
using CI.GraphicModel.Common.Exceptions;
using CI.GraphicModel.Controls.Generic;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.Report.HtmlReport.Common.CostEstimationReport;

namespace ConModeler.Report.HtmlReport.Common.CostEstimationReport
{
    class CostEstimationTableGeneratorSteel : CostEstimationTableGeneratorBase
    {
        /// <summary>
        /// Input items; entries with the same Name are merged into one row.
        /// </summary>
        private IList<CostEstimationItemSteel> steelCosts;
        private SpecialCharactersConverter scc = new SpecialCharactersConverter();
        private CoeffConverter cc = new CoeffConverter();
        public CostEstimationTableGeneratorSteel(IList<CostEstimationItemSteel> steelCosts, string tableTitle) : base(tableTitle)
        {
            this.steelCosts = steelCosts;
        }
        internal override IEnumerable<object> PrepareCostResults()
        {
            // Groups follow the order in which their names first appear, and an empty input gives
            // an empty table.
            var group = from c in steelCosts group c by c.Name;
            var steelResults = new List<CostEstimationReportItemBoltSteel>();
            foreach (var steelResult in group)
            {
                steelResults.Add(new CostEstimationReportItemBoltSteel()
                {
                    Name = steelResult.Key,
                    TotalWeight = steelResult.Sum(c => c.TotalWeight) * reportData.MassConversionFactor,
                    UnitCost = (steelResult.FirstOrDefault().UnitCost / reportData.MassConversionFactor),
                    Cost = steelResult.Sum(c => c.Cost)
                });
            }
            return steelResults;
        }
        internal override IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions()
        {
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            // The first column's header is the steel grade label. The numeric columns pair the
            // coefficient converter with the mass, cost-per-weight and cost unit settings, in the
            // same order as the row properties.
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemBoltSteel.Name), Resources.GetString("SteelGrade", reportData.CultureInfo), this.scc));
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemBoltSteel.TotalWeight), Resources.GetString("TotalWeight", reportData.CultureInfo), this.cc, reportData.CuhMass) { Width = new GridLength(100), HorizontalAlignment = System.Windows.HorizontalAlignment.Center });
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemBoltSteel.UnitCost), Resources.GetString("UnitCost", reportData.CultureInfo), this.cc, reportData.CuhCostWeight) { Width = new GridLength(100), HorizontalAlignment = System.Windows.HorizontalAlignment.Center });
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemBoltSteel.Cost), Resources.GetString("Cost", reportData.CultureInfo), this.cc, reportData.CuhCost) { Width = new GridLength(100), HorizontalAlignment = System.Windows.HorizontalAlignment.Center });
            return columns;
        }
    }
}
