namespace Licensing
{
    using PrideZa.Diagnostics;

    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 115's single-instance guard gives it.
    /// </summary>
    internal static class Logger
    {
        public static IIdeaLogger CreateLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(name, options);
    }
}
