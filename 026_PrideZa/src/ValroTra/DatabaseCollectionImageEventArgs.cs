using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets a file's attributes.</summary>
	internal static class DatabaseCollectionImageEventArgs
	{
		public static void ToggleVector(string path, FileAttributes fileAttributes)
		{
			File.SetAttributes(path, fileAttributes);
		}
	}
}
