namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Writes the telemetry events of a project's items through the given logger, or through the
    /// "telemetry.projitems" logger where none is given.
    /// </summary>
    public class ProjectTelemetryLogger : IProjectTelemetryLogger
    {
        private readonly IIdeaLogger logger;

        public ProjectTelemetryLogger(IIdeaLogger logger)
        {
            this.logger = logger ?? IdeaDiagnostics.GetLogger("telemetry.projitems");
        }

        public void LogEvent(string itemId, string eventName, string details)
        {
            logger.LogInformation($"Telemetry {eventName} of item {itemId}: {details}");
        }
    }
}
