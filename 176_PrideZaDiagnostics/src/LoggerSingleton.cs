namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 115's seat status provider gives it.
    /// </summary>
    public static class LoggerSingleton
    {
        public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(name, options);
    }
}
