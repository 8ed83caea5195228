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

    /// <summary>
    /// The save of the project with its results (051's member module's save command): the action
    /// saves them when it is made and hands the saved storage to the store.
    /// </summary>
    public static Actions.SaveProjectAction CreateSaveAction(this IProjectService service, IIdeaProject project, PrideZa.Structure.Results.Results results, SyneLin.MPRL.IMprlManager mprl)
    {
        return new Actions.SaveProjectAction(service, project, results, mprl);
    }

    /// <summary>
    /// The open of the project of the folder that the app was started with (051's member module).
    /// </summary>
    public static Actions.OpenProjectAction CreateOpenJsonProjectAction(this IProjectService service, PrideZa.SettingsStore.SharedSettingsFactory.ISharedSettingsFactory sharedSettingsFactory, string projectDir, PrideZa.AppAutomation.ApplicationMode mode)
    {
        return new Actions.OpenProjectAction(service, sharedSettingsFactory, projectDir, mode);
    }

    /// <summary>
    /// The same open, with the structural model read from the stream that the program which
    /// started the app handed over.
    /// </summary>
    public static Actions.OpenProjectAction CreateOpenJsonProjectActionFromStream(this IProjectService service, PrideZa.SettingsStore.SharedSettingsFactory.ISharedSettingsFactory sharedSettingsFactory, string projectDir, PrideZa.AppAutomation.ApplicationMode mode, Stream structModelStream)
    {
        return new Actions.OpenProjectAction(service, sharedSettingsFactory, projectDir, mode, structModelStream);
    }
}
