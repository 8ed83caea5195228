namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Writes the telemetry events of a project's items to the log.
    /// </summary>
    public interface IProjectTelemetryLogger
    {
        void LogEvent(string itemId, string eventName, string details);
    }
}
