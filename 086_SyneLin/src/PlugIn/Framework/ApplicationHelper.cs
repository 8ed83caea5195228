using System.Reflection;
using SyneLin.WsBase;
using SyneLin.WsCommon;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// What a program's start sets its main page and shell up with: the page's default setup, the
	/// product folder and the product's folder set.
	/// </summary>
	public static class ApplicationHelper
	{
		private static PrideZaFolderSetInfo currentContext;

		/// <summary>
		/// The folder set of the product that runs (the default production folders).
		/// </summary>
		public static PrideZaFolderSetInfo CurrentContext
		{
			get { return currentContext ?? (currentContext = PrideZaFolderSetFactory.CreateDefaultProductionInfo()); }
		}

		/// <summary>
		/// The page's setup under the program's name: ApplicationBase.AppName where a program sets
		/// it, else the name the App gives itself through ApplicationInfoSettings.SetAppName
		/// (SharedAppData.ApplicationName; the checkbot's App gives "ValroTra").
		/// </summary>
		public static MainPageSetup CreateDefaultSetup()
		{
			return new MainPageSetup
			{
				ApplicationName = ApplicationBase.AppName ?? SharedAppData.ApplicationName,
				ResourceAssembly = Assembly.GetEntryAssembly()
			};
		}

		/// <summary>
		/// The product directory the shell is set up with.
		/// </summary>
		public static string CreateShellSettings()
		{
			return CurrentContext.ProgramFolder;
		}
	}
}
