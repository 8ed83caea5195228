using System.IO;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// The working directories of a calculation.
	/// </summary>
	public static class CalculPath
	{
		/// <summary>
		/// Deletes a calculation's temporary working directory with all it holds, if it is there.
		/// </summary>
		public static void DeleteTempWorkingDir(string workingDir)
		{
			if (!string.IsNullOrEmpty(workingDir) && Directory.Exists(workingDir))
			{
				Directory.Delete(workingDir, true);
			}
		}
	}
}
