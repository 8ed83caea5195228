using CI.Common.Tools;

namespace ValroTra
{
	/// <summary>A holder of the project service: Deletes the folder with its content.</summary>
	internal static class RegistryService
	{
		public static void ToggleVector(string path)
		{
			DiskOperations.DeleteDirectory(path);
		}
	}
}
