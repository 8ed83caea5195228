using System;
using System.IO;

namespace PrideZa.Controls.Common
{
	/// <summary>
	/// Where the launcher keeps its files.
	/// </summary>
	public static class PathService
	{
		/// <summary>
		/// The string table of the chosen language, %LOCALAPPDATA%\PrideZa\Translation.resources.
		/// </summary>
		public static string GetTransFilePath()
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, "Translation.resources");
		}
	}
}
