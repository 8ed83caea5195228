using System;
using System.IO;

namespace CI.Common
{
	/// <summary>
	/// Paths of the files the programs keep for the user, and folder copies.
	/// </summary>
	public static class FilePathHelper
	{
		/// <summary>The file of the customer's logo that the reports show (its folder is created when missing).</summary>
		public static string GetCustomerLogoFilePath()
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CI");
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, "CustomerLogo.png");
		}

		/// <summary>
		/// Copies the files and subfolders of <paramref name="source"/> into <paramref name="target"/>,
		/// overwriting; with <paramref name="copyDir"/> the folder itself is copied into the target.
		/// </summary>
		public static void CopyFolder(string source, string target, bool copyDir)
		{
			if (copyDir)
			{
				target = Path.Combine(target, Path.GetFileName(source.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)));
			}

			Directory.CreateDirectory(target);
			foreach (string file in Directory.GetFiles(source))
			{
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
			}

			foreach (string dir in Directory.GetDirectories(source))
			{
				CopyFolder(dir, target, true);
			}
		}
	}
}
