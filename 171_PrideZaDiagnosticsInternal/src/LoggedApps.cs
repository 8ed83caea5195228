namespace PrideZa.Diagnostics.Internal;

/// <summary>
/// The programs whose loggers <see cref="IdeaLoggerFactory"/> makes, each under its own name.
/// </summary>
public enum LoggedApps
{
    NorriVio
}
