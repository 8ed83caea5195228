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
    /// begins, on its first substructure, the one a new input model of the member store takes as its
    /// current one (the id 1 where the project has none yet).
    /// </summary>
    public static void NewTelemetryEvent(this ITelemetryService service, IIdeaProject project, string cimSessionId)
    {
        CI.DataModel.IContainerStorage storage = project?.ServiceInputParam?.StructuralModel?.ContainerStorage;
        GALVENO.StructModel.Structure.ISubStructure first = null;
        if (storage != null && storage.TryGetContainer(out CI.DataModel.IContainer<GALVENO.StructModel.Structure.ISubStructure> subStructures))
        {
            first = System.Linq.Enumerable.FirstOrDefault(subStructures);
        }

        service.OpenSession(project, first?.Id ?? 1);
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
