using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: Deletes a file.</summary>
	internal static class FunctionQueueImageEventArgs
	{
		public static void ToggleVector(string path)
		{
			File.Delete(path);
		}
	}
}
