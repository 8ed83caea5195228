using System;
using System.IO;
using SyneLin.WsCommon;

namespace SyneLin.WsBaseShared
{
	/// <summary>
	/// A program's folder under the suite's application data (the data folder of
	/// <see cref="PrideZaFolderSetFactory.CreateDefaultProductionInfo"/>).
	/// </summary>
	public class AppDataInfo
	{
		private AppDataInfo(string folder)
		{
			Folder = folder;
		}

		public string Folder { get; }

		/// <summary>
		/// Makes the program's folder where it is missing; null where it can't be made.
		/// </summary>
		public static AppDataInfo EnsureAppDataDirectories(string subDir)
		{
			string folder = Path.Combine(PrideZaFolderSetFactory.CreateDefaultProductionInfo().DataFolder, subDir);
			try
			{
				Directory.CreateDirectory(folder);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				return null;
			}

			return new AppDataInfo(folder);
		}
	}
}
