namespace PrideZa.Diagnostics.Internal;

/// <summary>
/// A program's logger, named after the program (<see cref="IdeaDiagnostics.GetLogger"/>).
/// </summary>
public static class IdeaLoggerFactory
{
    public static IIdeaLogger CreateLogger(LoggedApps app) => IdeaDiagnostics.GetLogger(app.ToString());
}
