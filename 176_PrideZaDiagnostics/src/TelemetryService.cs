namespace PrideZa.Diagnostics
{
    using PrideZa.Diagnostics.Internal;

    /// <summary>
    /// <see cref="IdeaDiagnostics.Init"/> under the name that 116's steel member program starts its
    /// telemetry by: the program's log, open until the returned object is disposed.
    /// </summary>
    public static class TelemetryService
    {
        public static IIdeaDiagnostics CreateTelemetry(string fileName, bool exposedLogEnabled = false, string sentryDsn = null, bool sendErrorReports = false, string applicationName = null, string settingFilePath = null, bool sendSessionReports = false, IdeaWindowsInformationGetter ideaWindowsInformationGetter = null, string ideaWcfLogFilePath = null, params object[] errorReportingOptions)
            => IdeaDiagnostics.Init(fileName, exposedLogEnabled, sentryDsn, sendErrorReports, applicationName, settingFilePath, sendSessionReports, ideaWindowsInformationGetter, ideaWcfLogFilePath, errorReportingOptions);
    }
}
