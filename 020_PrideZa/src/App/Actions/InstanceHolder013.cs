using CI.ProjectData;

namespace App.Actions
{
	/// <summary>
	/// Stores the fingerprint of the design members in the project data.
	/// </summary>
	internal static class InstanceHolder013
	{
		// What it stands for is in no file.
		internal static void Invoke(IProjectData projectData, string fingerprint)
		{
		}
	}
}
