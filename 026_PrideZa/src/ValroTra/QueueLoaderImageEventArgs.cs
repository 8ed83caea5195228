using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: Moves a file.</summary>
	internal static class QueueLoaderImageEventArgs
	{
		public static void ToggleVector(string sourceFileName, string destFileName)
		{
			File.Move(sourceFileName, destFileName);
		}
	}
}
