using System;
using System.IO;

namespace Licensing
{
	/// <summary>
	/// Where the licence keeps its files: the folder under the user's local application data and
	/// the file in it. Older versions kept the files straight in the PrideZa folder.
	/// </summary>
	internal static class PathPairs
	{
		private static string BaseAppDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa");

		internal static (string, string) GetFilesAppDataPath(string directory, string fileName)
		{
			string folder = Path.Combine(BaseAppDataPath, directory);
			return (folder, Path.Combine(folder, fileName));
		}

		internal static (string, string) GetLegacyFilesAppDataPath(string fileName)
		{
			return (BaseAppDataPath, Path.Combine(BaseAppDataPath, fileName));
		}
	}
}
