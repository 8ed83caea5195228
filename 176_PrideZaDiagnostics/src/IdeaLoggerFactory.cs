using PrideZa.Diagnostics.Internal;

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the names that the programs' starts give it: the
    /// connection app's App and 153's connection link (Create), 052's App (a program's logger,
    /// named after the program).
    /// </summary>
    public static class IdeaLoggerFactory
    {
        public static IIdeaLogger Create(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);

        public static IIdeaLogger CreateLogger(LoggedApps app) => IdeaDiagnostics.GetLogger(app.ToString());
    }
}
