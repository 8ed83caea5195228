using System.Diagnostics;
using System.IO;
using CI.Common;

namespace PrideZa.Controls
{
	/// <summary>
	/// File helpers of the launcher's options.
	/// </summary>
	internal static class IOTools
	{
		/// <summary>
		/// Lets the user pick a file; null when he cancels.
		/// </summary>
		public static string OpenFileDialog(string filter, string initialDirectory)
		{
			var dialog = new Microsoft.Win32.OpenFileDialog { Filter = filter, InitialDirectory = initialDirectory, Multiselect = false };
			return dialog.ShowDialog() == true ? dialog.FileName : null;
		}

		/// <summary>
		/// The folder of the running program.
		/// </summary>
		public static string GetCurrentProcessPath()
		{
			return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
		}

		/// <summary>
		/// A path beside <paramref name="path"/>: with an extension (".tmp") the same file with that
		/// extension, with a file name that file in the same folder.
		/// </summary>
		public static string RelativePath(string path, string name)
		{
			return name.StartsWith(".") ? Path.ChangeExtension(path, name) : Path.Combine(Path.GetDirectoryName(path), name);
		}

		/// <summary>
		/// The file of the customer's logo that reports show.
		/// </summary>
		public static string GetLogoPath()
		{
			return FilePathHelper.GetCustomerLogoFilePath();
		}

		/// <summary>
		/// Deletes the file, read-only or not.
		/// </summary>
		public static void EnsureDeleteFile(string path)
		{
			if (File.Exists(path))
			{
				File.SetAttributes(path, FileAttributes.Normal);
				File.Delete(path);
			}
		}
	}
}
