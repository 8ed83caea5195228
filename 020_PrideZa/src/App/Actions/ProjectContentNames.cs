using CI.ProjectData;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using SyneLin;

namespace App.Actions
{
    /// <summary>
    /// The names under which 020's CreateProjectAction reads a project's content: the model store,
    /// its structural model (Storage) and its project data (Settings), and the design code that the
    /// input model is made for. They are the calls that AssignProjectAction reads the same through
    /// (InstanceHolder018, SingletonHolder1263, StaticHolder22, AppSettingsSelector).
    /// </summary>
    internal static class ProjectContentNames
    {
        extension(IIdeaProject project)
        {
            internal IServiceInputParam Content => InstanceHolder018.Invoke(project);
        }

        extension(IServiceInputParam modelStore)
        {
            internal IStructuralModel Storage => SingletonHolder1263.Invoke(modelStore);

            internal IProjectData Settings => StaticHolder22.Invoke(modelStore);
        }

        extension(IProjectData projectData)
        {
            internal GALVENO.CountryCode AppSettings => AppSettingsSelector.Invoke(projectData);
        }
    }
}
