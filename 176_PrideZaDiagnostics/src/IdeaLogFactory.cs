namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 115's authentication gives it.
    /// </summary>
    public static class IdeaLogFactory
    {
        public static IIdeaLogger CreateIdeaLogger(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);
    }
}
