using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether the folder exists.</summary>
	internal static class FunctionDictionary
	{
		public static bool ToggleVector(string path)
		{
			return Directory.Exists(path);
		}
	}
}
