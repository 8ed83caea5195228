using CI.ProjectData;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the name of the project data.</summary>
	internal static class EditorConverterImageEventArgs
	{
		public static void ToggleVector(IProjectData projectData, string name)
		{
			projectData.ProjectName = name;
		}
	}
}
