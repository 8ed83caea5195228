using GALVENO.ArchiveTools;

namespace ValroTra
{
	/// <summary>A holder of the project service: A new compressor of project folders.</summary>
	internal static class BookmarkResolverImageEventArgs
	{
		public static ProjectCompressor ToggleVector()
		{
			return new ProjectCompressor();
		}
	}
}
