using CI.ProjectData;

namespace App.Actions
{
	/// <summary>
	/// The flag that the project data stores (its only flag: whether fire resistance is checked).
	/// </summary>
	internal static class StaticHolder105
	{
		internal static bool Invoke(IProjectData projectData) => projectData.FireResistanceCheck;
	}
}
