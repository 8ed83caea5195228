using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: Copies a file.</summary>
	internal static class PcitureServiceImageEventArgs
	{
		public static void ToggleVector(string sourceFileName, string destFileName, bool overwrite)
		{
			File.Copy(sourceFileName, destFileName, overwrite);
		}
	}
}
