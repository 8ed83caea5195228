using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: The subfolders of a folder.</summary>
	internal static class ConditionHelperImageEventArgs
	{
		public static string[] ToggleVector(string path)
		{
			return Directory.GetDirectories(path);
		}
	}
}
