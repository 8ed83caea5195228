/*
 * Keeps at most one telemetry reporter alive. OpenSession builds a directory path from the
 * project's network id and the substructure id, creates it if missing, loads the persisted
 * telemetry items from the telemetry file inside it and wraps them in a ProjItemTelemetryReporter.
 * Calling OpenSession while a reporter exists only logs and returns. CloseSession disposes the
 * reporter and clears it together with the data stream, after which OpenSession can start a new
 * session.
 */
namespace PrideZa.SMember.Services
{
    using System.IO;

    using Diagnostics;

    using PrideZa.SMemberStore.Services;

    using PrideZa.SMember;
    using System.Linq;
    using SyneLin;

    public class TelemetryService : ITelemetryService
    {
        private IProjItemTelemetryReporter telemetryReporter;

        public TelemetryService()
        {
        }

        private Stream TelemetryDataStream { get; set; }

        public IProjItemTelemetryReporter TelemetryReporter { get => telemetryReporter; set => telemetryReporter = value; }

        /// <summary>
        /// This method stops the telemetry tracking session
        /// </summary>
        public void CloseSession()
        {
            // Without a reporter nothing happens, so repeated calls are harmless.
            if (this.TelemetryReporter != null)
            {
                this.TelemetryReporter.Dispose();
                this.TelemetryReporter = null;
                this.TelemetryDataStream = null;
            }
        }

        private static readonly IIdeaLogger rootCategory = IdeaDiagnostics.GetLogger("SMember.TelemetryService", default(LoggerCreationOptions));

        /// <summary>
        /// This method starts the telemetry tracking session and loads the persisted telemetry items from file
        /// </summary>
        public void OpenSession(IIdeaProject project, int substructureID)
        {
            rootCategory.LogDebug("OpenSession", null);

            if (this.TelemetryReporter != null)
            {
                // The existing session is kept even if the project or substructure differs.
                rootCategory.LogDebug("OpenSession SkippingDuplicateTelemetry", null);
                return;
            }

            // The formatted key is used directly as a directory path; a relative path resolves
            // against the process's current directory.
            var networkId = TelemetryKeys.FormatPrimaryKey(project.NetworkId, substructureID);
            if (!Directory.Exists(networkId))
            {
                Directory.CreateDirectory(networkId);
            }

            var itemTelemetry = ProjItemsTelemetryStorage.Load(new FileInfo(Path.Combine(networkId, ProjItemsTelemetryStorage.TelemetryFileName)));

            var reporter = new ProjectTelemetryLogger(null);

            this.TelemetryReporter = new ProjItemTelemetryReporter(itemTelemetry, reporter);
        }
    }
}
