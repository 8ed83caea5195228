namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 116's steel member program gives it.
    /// </summary>
    public static class CrossSectionTelemetryLoggerCreator
    {
        public static IIdeaLogger CreateTelemetryLogger(string name) => IdeaDiagnostics.GetLogger(name);
    }
}
