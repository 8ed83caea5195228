using CI.ProjectData;

namespace App.Actions
{
	/// <summary>
	/// The fingerprint that the project data stores.
	/// </summary>
	internal static class ProjectNameFromModel
	{
		// What it stands for is in no file.
		internal static string Invoke(IProjectData projectData) => null;
	}
}
