/*
 * Exposes an optional telemetry reporter and opens or closes a telemetry session for one project
 * substructure.
 */
using SyneLin;
using PrideZa.Diagnostics;

namespace PrideZa.SMemberStore.Services
{
    public interface ITelemetryService
    {
        IProjItemTelemetryReporter? TelemetryReporter { get; }

        void OpenSession(IIdeaProject project, int substructureId);

        void CloseSession();
    }
}
