/*
 * Abstract base for the cost estimation tables. A subclass supplies the row objects and column
 * definitions. GenerateTable writes a level-3 chapter header with the table title, wraps rows and
 * columns in a SimpleTable and appends its HTML to the report. SetConvertorsData must be called
 * first, since both the header and the table take their culture from the stored report data.
 */
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Resources;
using ConModeler.ConnectionPlugIn.DataContract;
using System.Globalization;
using GALVENO.UI.Common.HtmlProtocol;

namespace ConModeler.Report.HtmlReport.Common.CostEstimationReport
{
    /// <summary>
    /// Base class for cost estimation tables
    /// </summary>
    internal abstract class CostEstimationTableGeneratorBase
    {
        /// <summary>
        /// Members
        /// </summary>
        public ResourceManager Resources = Properties.Resources.ResourceManager;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tableTitle"></param>
        public CostEstimationTableGeneratorBase(string tableTitle)
        {
            this.tableTitle = tableTitle;            
        }

        #region members

        public CostEstimationReportData reportData { get; set; }

        /// <summary>
        /// Set once in the constructor; it is used as the chapter header text of the table.
        /// </summary>
        public string tableTitle { get; private set; }

        #endregion

        /// <summary>
        /// Sets convertors data
        /// </summary>
        /// <param name="reportData">data for convertors</param>
        public void SetConvertorsData(CostEstimationReportData reportData)
        {
            // GenerateTable reads reportData.CultureInfo, so this call must precede it.
            this.reportData = reportData;
        }

        /// <summary>
        /// Abstract methods
        /// </summary>
        internal abstract IEnumerable<object> PrepareCostResults();

        internal abstract IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions();

        /// <summary>
        /// Generates table
        /// </summary>
        /// <param name="sb">report string builder</param>
        internal void GenerateTable(StringBuilder sb)
        {
            // A fresh Guid keeps each table's chapter id distinct, even when the same generator
            // runs twice.
            string tableId = "CostEstimationTable_" + Guid.NewGuid();
            sb.Append(ProtocolHelpersCs.WriteChapterHeader(3,
                                               tableTitle, tableId, false, false, reportData.CultureInfo));

            // Create table
            IEnumerable<object> displayedResults = PrepareCostResults();
            IEnumerable<TableColumnDefinition> tableColumnDefinitions = GetCostTableColumnDefinitions();

            string costEstimationContent = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(displayedResults,
                                                                                               tableColumnDefinitions),
                                                                               reportData.CultureInfo).ToHtmlString();
            sb.Append(costEstimationContent);
        }
    }
}
