namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The logging configuration of the running program.
    /// </summary>
    public static class IdeaLogConfiguration
    {
        /// <summary>
        /// The settings of the diagnostics that the program set up, or null where it set up none.
        /// </summary>
        public static IIdeaDiagnosticsSettings CreateIdeaDiagnosticSettings()
        {
            return IdeaDiagnostics.Current;
        }
    }
}
