using GALVENO.ArchiveTools;

namespace ValroTra
{
	/// <summary>A holder of the project service: Compresses a folder into an archive.</summary>
	internal static class DriveSiteImageEventArgs
	{
		public static void ToggleVector(ProjectCompressor compressor, string directory, string archiveName, string archiveType, bool disablePassword)
		{
			compressor.Compress(directory, archiveName, archiveType, disablePassword);
		}
	}
}
