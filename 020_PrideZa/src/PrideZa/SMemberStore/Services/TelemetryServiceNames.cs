using SyneLin;
using PrideZa.Diagnostics;

namespace PrideZa.SMemberStore.Services;

/// <summary>
/// The names the member store's reducers use for members of the telemetry service.
/// </summary>
public static class TelemetryServiceNames
{
    /// <summary>
    /// A project was opened, created or assigned (020's ProjectReducer): the session of the project
    /// begins, on its first substructure, as the member module opens a project.
    /// </summary>
    public static void NewTelemetryEvent(this ITelemetryService service, IIdeaProject project, string cimSessionId)
    {
        service.OpenSession(project, 1);
    }

    public static IProjItemTelemetryReporter GetTelemetryReporter(this ITelemetryService service)
    {
        return service.TelemetryReporter;
    }

    /// <summary>
    /// The project closes (020's SMemberReducers): its session ends.
    /// </summary>
    public static void SendAction(this ITelemetryService service)
    {
        service.CloseSession();
    }
}
