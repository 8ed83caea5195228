using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: The last name of a path (file or folder).</summary>
	internal static class ServerInfo
	{
		public static string ToggleVector(string path)
		{
			return Path.GetFileName(path);
		}
	}
}
