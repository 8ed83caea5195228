using System.IO;
using SyneLin.WsCommon;

namespace PrideZa.Store
{
	/// <summary>
	/// The checkbot's files in the user's data folder (the suite's data folder, 086's
	/// <see cref="PrideZaFolderSetFactory"/>).
	/// </summary>
	public static class AppPaths
	{
		/// <summary>The checkbot's folder in the suite's data folder; made when it is missing.</summary>
		public static string DataFolder
		{
			get
			{
				string folder = Path.Combine(PrideZaFolderSetFactory.CreateDefaultProductionInfo().DataFolder, "Checkbot");
				Directory.CreateDirectory(folder);
				return folder;
			}
		}

		/// <summary>The file that keeps the last project settings (<see cref="ProjectSettingsCBT"/>, XML), read and written by SettingsManager.</summary>
		public static string SettingsFilePath => Path.Combine(DataFolder, "ProjectSettingsCBT.xml");
	}
}
