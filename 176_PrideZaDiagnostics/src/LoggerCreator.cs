namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 158's main window gives it.
    /// </summary>
    public static class LoggerCreator
    {
        public static IIdeaLogger CreateLogger(string name) => IdeaDiagnostics.GetLogger(name);
    }
}
