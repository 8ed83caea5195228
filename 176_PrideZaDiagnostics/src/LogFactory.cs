namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 139's connection builder gives it.
    /// </summary>
    public static class LogFactory
    {
        public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);
    }
}
