namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 051's member automation and
    /// 089's process helper give it.
    /// </summary>
    public static class LogManager
    {
        public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(name, options);
    }
}
