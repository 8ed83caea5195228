using System;
using System.IO;
using SyneLin.WsBase.Properties;

namespace SyneLin.WsCommon
{
	/// <summary>
	/// Makes the folder sets of the suite's programs.
	/// </summary>
	public static class PrideZaFolderSetFactory
	{
		/// <summary>
		/// The folders of an installed program: the folder of the running program, PrideZa in the
		/// user's local application data, and the projects folder of the user's shared settings.
		/// </summary>
		public static PrideZaFolderSetInfo CreateDefaultProductionInfo()
		{
			return new PrideZaFolderSetInfo
			{
				ProgramFolder = AppDomain.CurrentDomain.BaseDirectory,
				DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa"),
				ProjectsFolder = SharedAppSettings.Default.ProjectsDir,
			};
		}
	}
}
