using System.Collections.Generic;
using System.Resources;
using PrideZa.Translation;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// The texts of the launcher's message boxes (a missing text comes back as its key) and the
	/// modules that import another program's model.
	/// </summary>
	internal static class MessageBoxResources
	{
		private static readonly ResourceManager resourceManager = new KeyResourceManager("PrideZa.ViewModels.MessageBoxResources", typeof(MessageBoxResources).Assembly);

		/// <summary>
		/// The importers, in the order the common import offers them.
		/// </summary>
		public static readonly IEnumerable<Module> ImportModules = new[]
		{
			Module.ImportAxis, Module.ImportMidasCivil, Module.ImportMidasGen, Module.ImportRFEM,
			Module.ImportNexis, Module.ImportSEN, Module.ImportRobot, Module.ImportSAP2000,
		};

		public static string UnexpectedErrorMessage => resourceManager.GetString(nameof(UnexpectedErrorMessage));

		public static string RfemNotActiveMessage => resourceManager.GetString(nameof(RfemNotActiveMessage));

		public static string CommandNotAvailableTitle => resourceManager.GetString(nameof(CommandNotAvailableTitle));

		/// <summary>The open-file dialog filter of the modules (<see cref="ProcessHelper.CreateFileFilters"/>).</summary>
		public static string GetMyFileDialogFilter(IEnumerable<Module> modules, bool all)
		{
			return ProcessHelper.CreateFileFilters(modules, all);
		}

		/// <summary>The module whose project the file is (<see cref="ProcessHelper.GetModuleFromFileName"/>).</summary>
		public static Module? GetModuleFromFileName(string fileName)
		{
			return ProcessHelper.GetModuleFromFileName(fileName);
		}
	}
}
