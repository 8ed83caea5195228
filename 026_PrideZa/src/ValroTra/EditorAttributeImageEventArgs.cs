using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: The name of a folder.</summary>
	internal static class EditorAttributeImageEventArgs
	{
		public static string ToggleVector(DirectoryInfo directory)
		{
			return directory.Name;
		}
	}
}
