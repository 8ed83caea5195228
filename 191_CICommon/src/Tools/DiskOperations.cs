using System.IO;

namespace CI.Common.Tools
{
	/// <summary>
	/// Deletes files and folders that may be missing.
	/// </summary>
	public static class DiskOperations
	{
		/// <summary>Deletes the folder with all it holds, where it exists.</summary>
		public static void DeleteDirectory(string path)
		{
			if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
			{
				foreach (var file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
				{
					File.SetAttributes(file, FileAttributes.Normal);
				}

				Directory.Delete(path, true);
			}
		}

		/// <summary>Deletes the file, where it exists.</summary>
		public static void DeleteFile(string path)
		{
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				File.SetAttributes(path, FileAttributes.Normal);
				File.Delete(path);
			}
		}

		/// <summary>Copies the folder with all it holds into another; with move, the source is deleted afterwards.</summary>
		public static void CopyDirectory(string sourceDir, string destDir, bool move)
		{
			Directory.CreateDirectory(destDir);
			foreach (var file in Directory.GetFiles(sourceDir))
			{
				File.Copy(file, Path.Combine(destDir, Path.GetFileName(file)), true);
			}

			foreach (var dir in Directory.GetDirectories(sourceDir))
			{
				CopyDirectory(dir, Path.Combine(destDir, Path.GetFileName(dir)), false);
			}

			if (move)
			{
				DeleteDirectory(sourceDir);
			}
		}
	}
}
