using CI.ProjectData;

namespace App.Actions
{
	/// <summary>
	/// Stores the flag in the project data (see StaticHolder105).
	/// </summary>
	internal static class InstanceHolder100
	{
		internal static void Invoke(IProjectData projectData, bool value) => projectData.FireResistanceCheck = value;
	}
}
