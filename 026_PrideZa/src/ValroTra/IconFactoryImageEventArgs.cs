using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The working folder of a substructure.</summary>
	internal static class IconFactoryImageEventArgs
	{
		public static string ToggleVector(ProjectLocationInfo location, int id)
		{
			return ProjectsDirectoryStructureHelper.GetSubstructureWorkingDir(location, id);
		}
	}
}
