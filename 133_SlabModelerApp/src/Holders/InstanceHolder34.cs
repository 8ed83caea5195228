using System;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Internal;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: the program's diagnostics, set up before anything logs.</summary>
    internal static class InstanceHolder34
    {
        internal static IDisposable Invoke(string fileName, bool exposedLogEnabled, string sentryDsn, bool sendErrorReports, string applicationName, string settingFilePath, bool sendSessionReports, IdeaWindowsInformationGetter ideaWindowsInformationGetter, string ideaWcfLogFilePath, params object[] errorReportingOptions)
        {
            return StaticLogger.CreateIdeaDiagnostics(fileName, exposedLogEnabled, sentryDsn, sendErrorReports, applicationName, settingFilePath, sendSessionReports, ideaWindowsInformationGetter, ideaWcfLogFilePath, errorReportingOptions);
        }
    }
}
