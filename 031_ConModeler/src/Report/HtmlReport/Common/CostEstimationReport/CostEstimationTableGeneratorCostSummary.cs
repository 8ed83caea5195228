/*
 * Builds the closing summary table. It has a single row whose label is the localized "total
 * estimated cost" text and whose Cost is the figure passed to the constructor. The table shows two
 * columns, label and cost. Culture and unit settings come from reportData on the base class.
 */
using System.Collections.Generic;
using System.Globalization;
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
    class CostEstimationTableGeneratorCostSummary : CostEstimationTableGeneratorBase
    {
        /// <summary>
        /// Total already computed by the caller; this class only displays it and does no summing.
        /// </summary>
        private double totalEstimatedCost;
        private SpecialCharactersConverter scc = new SpecialCharactersConverter();
        private CoeffConverter cc = new CoeffConverter();
        public CostEstimationTableGeneratorCostSummary(double totalEstimatedCost, string tableTitle) : base(tableTitle)
        {
            this.totalEstimatedCost = totalEstimatedCost;
        }
        internal override IEnumerable<object> PrepareCostResults()
        {
            // Always exactly one row, even when the total is zero.
            return new List<CostEstimationReportItemBase>
            {
                new CostEstimationReportItemBase()
                {
                    Name = Resources.GetString("TotalEstimatedCost", reportData.CultureInfo),
                    Cost = this.totalEstimatedCost
                }
            };
        }
        internal override IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions()
        {
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            // The label column's header is the summary heading, so the row's Name appears beneath
            // it. Only the Cost column gets a fixed width of 100 and a unit setting.
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemBase.Name), Resources.GetString("CostEstimationSummary", reportData.CultureInfo), this.scc));
            columns.Add(new TableColumnDefinition(nameof(CostEstimationReportItemBase.Cost), Resources.GetString("Cost", reportData.CultureInfo), this.cc, reportData.CuhCost) { Width = new GridLength(100), HorizontalAlignment = System.Windows.HorizontalAlignment.Center });
            return columns;
        }
    }
}
