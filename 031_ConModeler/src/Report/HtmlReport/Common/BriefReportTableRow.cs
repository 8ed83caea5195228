/*
 * Holds one row of a brief check-comparison table: a connection name, a parameters string and a
 * list of per-item details, each with name, value and status text.
 */
using ConModeler.ConnectionPlugIn.DataContract;
using PrideZa.BaseOutput.Data;
using System.Collections.Generic;

namespace ConModeler.Report.HtmlReport.Common
{
    /// <summary>
    /// Data for the comparison of checks
    /// </summary>
    public class BriefReportTableRow
    {
        public string ConectionName { get; set; }

        public string Parameters { get; set; }

        public struct RowDetail
        {
            public string ItemName;
            public string Value;
            public string Status;
        }

        /// <summary>
        /// The constructor leaves this list null, so callers must assign it before adding details.
        /// </summary>
        public List<RowDetail> Results { get; set; }

        #region Constructor
        public BriefReportTableRow()
        {
        }
        #endregion Constructor
    }
}
