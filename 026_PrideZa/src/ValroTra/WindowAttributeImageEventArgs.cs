using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: The files of a folder.</summary>
	internal static class WindowAttributeImageEventArgs
	{
		public static string[] ToggleVector(string path)
		{
			return Directory.GetFiles(path);
		}
	}
}
