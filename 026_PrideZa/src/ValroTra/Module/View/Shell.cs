using Prism.Events;
using Prism.Services.Dialogs;
using SyneLin.WsBase.PlugIn.Framework;
using SyneLin.WsCommon;

namespace ValroTra.Module.View
{
	/// <summary>
	/// The checkbot's main window: the suite's shell (292), which holds the main page and the ribbon.
	/// </summary>
	public class Shell : PrideZa.MainAppUI.Shell.Shell
	{
		public Shell(string productDirectory, IApplicationCommands applicationCommands, IDialogService dialogService, IEventAggregator eventAggregator, PrideZaFolderSetInfo folderSetInfo)
			: base(productDirectory, applicationCommands, dialogService, eventAggregator, folderSetInfo)
		{
		}
	}
}
