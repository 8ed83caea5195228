using CI.Common.Tools;

namespace ValroTra
{
	/// <summary>A holder of the project service: Deletes a result file.</summary>
	internal static class ConditionTreeImageEventArgs
	{
		public static void ToggleVector(string path)
		{
			DiskOperations.DeleteFile(path);
		}
	}
}
