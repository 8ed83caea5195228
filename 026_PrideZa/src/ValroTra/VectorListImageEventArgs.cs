using CI.ProjectData;

namespace ValroTra
{
	/// <summary>A holder of the project service: New project data, added to the storage.</summary>
	internal static class VectorListImageEventArgs
	{
		public static IProjectData ToggleVector(ProjectDataClassFactory factory)
		{
			return factory.CreateProjectData();
		}
	}
}
