using System.IO;
using SyneLin;

namespace PrideZa.SMemberStore.Services;

/// <summary>
/// The names the member store's actions use for members of the project service.
/// </summary>
public static class ProjectServiceNames
{
    /// <summary>
    /// Opens the project of the folder with its structural model read from the stream that the
    /// program which started the app handed over (OpenProjectAction's automation start).
    /// </summary>
    public static IIdeaProject OpenAndAutomation(this IProjectService service, string projectDir, Stream structModelStream)
    {
        return service.OpenFromStream(projectDir, structModelStream);
    }

    /// <summary>
    /// Whether the save command may run (051's SMemberModule): the service saves only a project
    /// with unsaved changes, so saving is offered while the project differs from its saved state.
    /// </summary>
    public static bool CanSave(this IProjectService service)
    {
        return service.IsDirty();
    }
}
