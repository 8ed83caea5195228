using CI.ProjectData;

namespace App.Actions
{
	/// <summary>
	/// Writes the text into the project data (020's ProjectSynchronizer, on each save of the fingerprint).
	/// </summary>
	internal static class ProjectSettingsWriter
	{
		// What it stands for is in no file.
		internal static void Invoke(IProjectData projectData, string value)
		{
		}
	}
}
