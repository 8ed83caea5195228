using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: Creates the folder.</summary>
	internal static class ProcessHelper
	{
		public static DirectoryInfo ToggleVector(string path)
		{
			return Directory.CreateDirectory(path);
		}
	}
}
