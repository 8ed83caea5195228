namespace PrideZa.Diagnostics
{
    using System;

    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 115's requested features
    /// configurator gives it: the logger named after the type's full name.
    /// </summary>
    public static class LoggerProvider
    {
        public static IIdeaLogger Logger(Type type) => IdeaDiagnostics.GetLogger(type?.FullName);
    }
}
