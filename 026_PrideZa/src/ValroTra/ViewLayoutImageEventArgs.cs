using CI.Common.Tools;

namespace ValroTra
{
	/// <summary>A holder of the project service: Copies a folder with its content; moves it when asked to.</summary>
	internal static class ViewLayoutImageEventArgs
	{
		public static void ToggleVector(string sourceDir, string destDir, bool move)
		{
			DiskOperations.CopyDirectory(sourceDir, destDir, move);
		}
	}
}
