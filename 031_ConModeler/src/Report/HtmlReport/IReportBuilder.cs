namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// Interface for report builders. Gives a simplified interface for constructing a report using the formulas, variables, summary, etc..
    /// </summary>
    public interface IReportBuilder
    {
        /// <summary>
        /// Writes this builder's formulas, variables and summary into the report.
        /// </summary>
        void AppendReportData();
    }
}
