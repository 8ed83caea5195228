/*
 * Two void methods that take a StringBuilder: one with an item report model and an
 * ExplanationTableItem list, one with a report model and a CodeSetupItem.
 */
using ConModeler.ConnectionPlugIn;
using System.Collections.Generic;
using System.Text;

namespace ConModeler.Report.HtmlReport.Common.ReportHelpers
{
    public interface IReportGenerator
    {
        void GenerateReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable);
        void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup);
    }
}
