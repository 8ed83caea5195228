using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using Prism.Services.Dialogs;
using SyneLin.WsBase.PlugIn.Framework;
using SyneLin.WsCommon;

namespace PrideZa.MainAppUI.Shell
{
	/// <summary>
	/// The main window of a suite program: it hosts the program's main page in its shell control
	/// and keeps the product folder, the shared application commands, the dialogs and the events
	/// the page works with. Its data context is the shell's view model.
	/// </summary>
	public class Shell : Window
	{
		public Shell(string productDirectory, IApplicationCommands applicationCommands, IDialogService dialogService, IEventAggregator eventAggregator, PrideZaFolderSetInfo folderSetInfo)
		{
			ProductDirectory = productDirectory;
			ApplicationCommands = applicationCommands;
			DialogService = dialogService;
			EventAggregator = eventAggregator;
			FolderSetInfo = folderSetInfo;
			ShellControl = new ContentControl();
			Content = ShellControl;
		}

		public string ProductDirectory { get; }

		public IApplicationCommands ApplicationCommands { get; }

		public IDialogService DialogService { get; }

		public IEventAggregator EventAggregator { get; }

		public PrideZaFolderSetInfo FolderSetInfo { get; }

		/// <summary>The control that shows the program's main page.</summary>
		public ContentControl ShellControl { get; }
	}
}
