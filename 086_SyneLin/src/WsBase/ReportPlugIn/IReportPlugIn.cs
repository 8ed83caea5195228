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

        /// <summary>The same as <see cref="ListProviders"/>.</summary>
        IList<IReportProvider> ReportProviders { get; set; }

        /// <summary>The same as <see cref="IsEnabledExport"/>.</summary>
        bool IsLicensed { get; set; }

        /// <summary>The same as <see cref="DisabledExportbyStudent"/>.</summary>
        bool IsDemo { get; set; }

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
