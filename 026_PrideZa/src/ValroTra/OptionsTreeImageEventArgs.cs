using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: A file by its path.</summary>
	internal static class OptionsTreeImageEventArgs
	{
		public static FileInfo ToggleVector(string path)
		{
			return new FileInfo(path);
		}
	}
}
