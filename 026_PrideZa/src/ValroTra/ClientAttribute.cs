using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: The folder of a path.</summary>
	internal static class ClientAttribute
	{
		public static DirectoryInfo ToggleVector(string path)
		{
			return new DirectoryInfo(path);
		}
	}
}
