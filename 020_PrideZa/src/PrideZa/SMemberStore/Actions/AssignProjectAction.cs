using App.Actions;
using CI.ProjectData;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using SyneLin;
// The holders it names as ActionHelpers are App.Actions' (ProjectSynchronizer's).
using ActionHelpers = App.Actions;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class AssignProjectAction : ProjectAction
	{
		private readonly InputModel _inputData;
		private readonly IIdeaProject _projectData;
		private readonly IAppSettings _sharedAppSettings;

	/// <summary>
	/// Project data is stored first because the steps below read it back through ProjectData, which
	/// would still be null if this assignment moved later.
	/// </summary>
	public AssignProjectAction(IProjectService projectService, IIdeaProject project, IAppSettings applicationSettings)
	{
		ArgumentChecker.ThrowIfNull(projectService);
		_projectData = project;
		// The input model is built from the project's own data and settings; its last two
		// arguments are always null here.
		_inputData = new InputModel(
			ActionHelpers.InstanceHolder0992.Invoke(ActionHelpers.SingletonHolder1263.Invoke(ActionHelpers.InstanceHolder018.Invoke(ProjectData))),
			ActionHelpers.AppSettingsSelector.Invoke(ActionHelpers.StaticHolder22.Invoke(ActionHelpers.InstanceHolder018.Invoke(ProjectData))),
			null, null);
		_sharedAppSettings = applicationSettings;
		// Saving runs inside the constructor, so creating the action already writes the project
		// before any reducer sees it.
		ProjectSynchronizer.SaveProjectInTransaction(ProjectData,
			ActionHelpers.InstanceHolder0992.Invoke(ActionHelpers.SingletonHolder1263.Invoke(ActionHelpers.InstanceHolder018.Invoke(ProjectData))));
	}

	internal InputModel Data
	{
		get { return _inputData; }
	}

	internal IIdeaProject ProjectData
	{
		get { return _projectData; }
	}

	/// <summary>The assigned project, as 020's ProjectReducer and AppStateReducer read it.</summary>
	public ProjectReferenceInfo ProjectReferenceInfo => new ProjectReferenceInfo(ProjectData, CimSessionId);

	internal IAppSettings SharedAppSettings
	{
		get { return _sharedAppSettings; }
	}

	/// <summary>
	/// Returns null when there is no project or it has no location; otherwise the action is named
	/// after the project path.
	/// </summary>
	public override string ToString()
	{
		var projectData = _projectData;
		if (projectData == null)
		{
			return null;
		}
		var location = projectData.GetProjectLocation();
		if (location == null)
		{
			return null;
		}

		return location.ProjectPath;
	}
}
}
