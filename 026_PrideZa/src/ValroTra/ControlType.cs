using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: Joins a folder and three names into a path.</summary>
	internal static class ControlType
	{
		public static string ToggleVector(string path1, string path2, string path3, string path4)
		{
			return Path.Combine(path1, path2, path3, path4);
		}
	}
}
