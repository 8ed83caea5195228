using CI.ProjectData;

namespace App.Actions
{
	/// <summary>
	/// The first part of the fingerprint, taken from the project data.
	/// </summary>
	internal static class SingletonHolder109
	{
		// What it stands for is in no file.
		internal static string Invoke(IProjectData projectData) => null;
	}
}
