namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Keeps each record in the storage and writes it to the telemetry logger; either may be
    /// missing (a project without telemetry storage), and then that part is skipped. Nothing is
    /// recorded once the reporter is disposed.
    /// </summary>
    public class ProjItemTelemetryReporter : IProjItemTelemetryReporter
    {
        private readonly IProjItemsTelemetryStorage storage;
        private readonly IProjectTelemetryLogger logger;
        private bool disposed;

        public ProjItemTelemetryReporter(IProjItemsTelemetryStorage storage, IProjectTelemetryLogger logger)
        {
            this.storage = storage;
            this.logger = logger;
        }

        public void Import(string itemId, ProjectType projectType, string designCode, string applicationName)
            => Record(itemId, "import", $"{projectType} {designCode} from {applicationName}");

        public void Wizard(string itemId, ProjectType projectType, string designCode, string template)
            => Record(itemId, "wizard", $"{projectType} {designCode} template {template}");

        public void Edit(string itemId) => Record(itemId, "edit", null);

        public void Report(string itemId) => Record(itemId, "report", null);

        public void NewProgramStartEvent(string sessionId, ProjectType projectType, string projectKind)
            => Record(sessionId, "program_start", $"{projectType} {projectKind}");

        public void SendCalculationEvent(CalculationTelemetryEvent calculation, GALVENO.ServiceTypes.CalculationControl.CalculationStatus status)
            => Record(calculation.ModelName, "calculation", $"{calculation.DesignCode} {status}");

        public void Dispose()
        {
            disposed = true;
        }

        private void Record(string itemId, string eventName, string details)
        {
            if (disposed)
            {
                return;
            }

            storage?.Add(itemId, eventName, details);
            logger?.LogEvent(itemId, eventName, details);
        }
    }
}
