using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: Joins a folder and a name into a path.</summary>
	internal static class CommandType
	{
		public static string ToggleVector(string path1, string path2)
		{
			return Path.Combine(path1, path2);
		}
	}
}
