namespace PrideZa.Diagnostics
{
    using System;

    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the names that 115's requested features
    /// configurator (the logger named after the type's full name) and 026's materials view model give it.
    /// </summary>
    public static class LoggerProvider
    {
        public static IIdeaLogger Logger(Type type) => IdeaDiagnostics.GetLogger(type?.FullName);
    }
}
