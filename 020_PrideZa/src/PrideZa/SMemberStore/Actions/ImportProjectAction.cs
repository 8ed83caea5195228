/*
 * Reads a project from the given path through the import service, builds an input model from its
 * structure and rule settings, and hands the project and its structure to the connection manager,
 * all during construction.
 */
using CI.Common.CheckMember;

using SyneLin;
using SyneLin.ConnectionBuilder;
using SyneLin.Connections;
using SyneLin.WsBasicTypes;

using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;

using Redux;

namespace PrideZa.SMemberStore.Actions;

public sealed class ImportProjectAction : ProjectAction
{
	private readonly InputModel inputModel;
	private readonly IIdeaProject projectData;

	public ImportProjectAction(IImportService importService, string projectPath)
	{
		// This assignment must come first, because the lines below read the project through
		// ProjectData, which returns this field.
		projectData = importService.ReadProject(projectPath);

		inputModel = new InputModel(ProjectData.ConnectionBuilder.Model.Structure, ProjectData.ConnectionBuilder.Rule.Settings, null, null);
		ConnectionManager.UpdateProject(ProjectData, ProjectData.ConnectionBuilder.Model.Structure);
	}

	internal InputModel Data => inputModel;

	public IIdeaProject ProjectData => projectData;
}
