using GALVENO.StructModel;
using SyneLin;
using PrideZa.Store.Model;
using PrideZa.Store.Services;

namespace PrideZa.Store.Actions
{
	/// <summary>
	/// Save current project.
	/// </summary>
	public sealed class SaveProjectAction : ProjectAction
	{
		private readonly IProjectService projectService;
		/// <summary>
		/// Initializes a new instance of the <see cref="SaveProjectAction" /> class.
		/// </summary>
		/// <param name="projectService">The project store service.</param>
		/// <param name="newProjectData">The project to save.</param>
		public SaveProjectAction(IProjectService projectService, IIdeaProject newProjectData)
		{
			Project = newProjectData;
			this.projectService = projectService;
		}

		/// <summary>
		/// Saving is deferred to Invoke; the constructor only stores the project and service.
		/// </summary>
		internal void Invoke()
		{
			projectService.Save(Project);
		}
	}
}
