namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 026's status bar gives it.
    /// </summary>
    public static class IdeaLoggerManager
    {
        public static IIdeaLogger CreateLogger(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);
    }
}
