namespace PrideZa.Diagnostics
{
    using System;
    using PrideZa.Diagnostics.Internal;

    /// <summary>
    /// The program's log under the names that 026's start and end give it: opening it
    /// (<see cref="IdeaDiagnostics.Init"/>), logging the start event, and closing it.
    /// </summary>
    public static class LogUtils
    {
        public static IIdeaDiagnostics InitializeLogging(string fileName, bool exposedLogEnabled = false, string sentryDsn = null, bool sendErrorReports = false, string applicationName = null, string settingFilePath = null, bool sendSessionReports = false, IdeaWindowsInformationGetter ideaWindowsInformationGetter = null, string ideaWcfLogFilePath = null, params object[] errorReportingOptions)
            => IdeaDiagnostics.Init(fileName, exposedLogEnabled, sentryDsn, sendErrorReports, applicationName, settingFilePath, sendSessionReports, ideaWindowsInformationGetter, ideaWcfLogFilePath, errorReportingOptions);

        /// <summary>Logs the program's start event (<see cref="IIdeaLogger.LogEventInformation"/>).</summary>
        public static void InitializeAppLog(IIdeaLogger logger, IdeaEvent ideaEvent, string screenName = null, string screenClass = null)
            => logger.LogEventInformation(ideaEvent, screenName, screenClass);

        /// <summary>Closes the log that <see cref="InitializeLogging"/> opened.</summary>
        public static void FlushAndDispose(IDisposable log) => log?.Dispose();
    }
}
