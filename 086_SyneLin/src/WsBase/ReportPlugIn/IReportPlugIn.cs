namespace SyneLin.WsBase.ReportPlugIn
{
    using System.Collections.Generic;
    using Common;

    /// <summary>
    /// State and report providers that a report plug-in exposes to the UI; RefreshUI updates the
    /// display.
    /// </summary>
    public interface IReportPlugIn
    {
        bool IsEnabledExport { get; set; }

        bool DisabledExportbyStudent { get; set; }

        bool IsEnabled { get; set; }

        /// <summary>
        /// collection of commands for report
        /// </summary>
        IList<IReportProvider> ListProviders { get; set; }

        bool CanEnterRegenerate { get; set; }

        void RefreshUI();
    }

    /// <summary>
    /// keys of tasks
    /// </summary>
    public enum ReportTaskID
    {
        ReportPlugIn_Brief,
        ReportPlugIn_Detailed,
        ReportPlugIn_BriefOnePage
    }
}
