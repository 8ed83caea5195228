using CI.ProjectData;

namespace ValroTra
{
	/// <summary>A holder of the project service: The code-dependent part of the project data.</summary>
	internal static class IconTreeImageEventArgs
	{
		public static object ToggleVector(IProjectData projectData)
		{
			return projectData.CodeDependentData;
		}
	}
}
