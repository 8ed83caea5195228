namespace PrideZa.Diagnostics
{
    using PrideZa.Diagnostics.Internal;

    /// <summary>
    /// The diagnostics' start with the parameters that 158's App gives: the program's log
    /// (<see cref="IdeaDiagnostics.Init"/>); the diagnostics pipe that it names does not run here.
    /// </summary>
    public static class DiagnosticsManager
    {
        public static IIdeaDiagnostics Init(string fileName, bool exposedLogEnabled, string diagnosticsPipeName, bool sendErrorReports, string ideaWcfLogFilePath = null, IdeaWindowsInformationGetter ideaWindowsInformationGetter = null)
        {
            return IdeaDiagnostics.Init(fileName, exposedLogEnabled, sendErrorReports: sendErrorReports, ideaWindowsInformationGetter: ideaWindowsInformationGetter, ideaWcfLogFilePath: ideaWcfLogFilePath);
        }
    }
}
