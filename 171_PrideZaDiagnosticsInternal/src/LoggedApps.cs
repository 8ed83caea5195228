namespace PrideZa.Diagnostics.Internal;

/// <summary>
/// The programs whose loggers PrideZa.Diagnostics.IdeaLoggerFactory makes, each under its own name.
/// </summary>
public enum LoggedApps
{
    NorriVio
}
