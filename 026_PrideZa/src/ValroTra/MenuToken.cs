using CI.ProjectData;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the description of the project data.</summary>
	internal static class MenuToken
	{
		public static void ToggleVector(IProjectData projectData, string description)
		{
			projectData.Description = description;
		}
	}
}
