namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 115's Windows seat storage gives it.
    /// </summary>
    public static class IdeaLogManager
    {
        public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(name, options);
    }
}
