using CI.ProjectData;
using GALVENO.Services.Common;

namespace SyneLin
{
	/// <summary>
	/// The names the member store's project actions (020's OpenProjectAction and SaveProjectAction)
	/// use for a project's model store: the project's service input, which holds its structural
	/// model and its project data.
	/// </summary>
	public static class IdeaProjectNames
	{
		public static IServiceInputParam GetModelStore(this IIdeaProject project)
		{
			return project.ServiceInputParam;
		}

		/// <summary>The project's location (020's AssignProjectAction names itself after its path).</summary>
		public static PrideZa.ProjectLocationInfo GetProjectLocation(this IIdeaProject project)
		{
			return project.ProjectLocation;
		}

		/// <summary>
		/// The project data the model's storage holds becomes the project's (as 109's OpenProjectAction
		/// sets it); null leaves the project without one.
		/// </summary>
		public static void SetProjectData(this IServiceInputParam modelStore, IProjectData projectData)
		{
			modelStore.ProjectData = projectData;
		}
	}
}
