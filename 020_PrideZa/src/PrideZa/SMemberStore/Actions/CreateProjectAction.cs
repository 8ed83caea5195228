/*
 * Builds the action for a new project, and the constructor does the work itself. It closes the
 * open project through the project service, keeps the given project and settings, and builds an
 * InputModel from the project's container storage and app settings, leaving the last two arguments
 * null. It then saves the project in a transaction, and the properties expose the stored values to
 * the code that reads the action.
 */
using App.Actions;
using CI.ProjectData;
using SyneLin;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Action that creates a project.
    /// </summary>
    public sealed class CreateProjectAction : ProjectAction
    {
        private readonly IIdeaProject project;

        private readonly IAppSettings applicationSettings;

        private readonly InputModel data;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateProjectAction"/> class.
        /// </summary>
        /// <param name="projectService">projectService.</param>
        /// <param name="project">project.</param>
        /// <param name="applicationSettings">applicationSettings.</param>
        public CreateProjectAction(IProjectService projectService, IIdeaProject project, IAppSettings applicationSettings)
        {
            // The open project is closed before the new project is stored, read or saved.
            projectService.CloseProject();
            this.project = project;
            this.applicationSettings = applicationSettings;

            // This reads the project through ProjectData, so the project field must be assigned
            // first; a null project throws here.
            this.data = new InputModel(
                this.ProjectData.Content.Storage.ContainerStorage,
                this.ProjectData.Content.Settings.AppSettings,
                null,
                null);

            // The new project is saved as soon as the action is constructed.
            ProjectSynchronizer.SaveProjectInTransaction(this.ProjectData, this.ProjectData.Content.Storage.ContainerStorage);
        }

        internal InputModel Data => data;

        internal IIdeaProject ProjectData => project;

        /// <summary>The created project, as 020's ProjectReducer and AppStateReducer read it.</summary>
        public ProjectReferenceInfo ProjectReferenceInfo => new ProjectReferenceInfo(ProjectData, CimSessionId);

        internal IAppSettings SharedAppSettings => applicationSettings;

        /// <inheritdoc />
        public override string ToString()
        {
            // Returns null when there is no project or location info.
            return this.ProjectData?.ProjectLocationInfo?.FilePath;
        }
    }
}
