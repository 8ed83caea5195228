namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 115's seat refresh service gives it.
    /// </summary>
    public class LoggerClient
    {
        public static LoggerClient Instance { get; } = new LoggerClient();

        public IIdeaLogger Create(string name, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(name, options);
    }
}
