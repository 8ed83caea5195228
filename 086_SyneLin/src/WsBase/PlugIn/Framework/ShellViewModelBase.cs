using Prism.Mvvm;
using SyneLin.WsCommon;

namespace SyneLin.WsBase.PlugIn.Framework
{
	/// <summary>
	/// The view model of a program's main window (the shell): the folders the program works with
	/// and the id the program is known by to the suite's services.
	/// </summary>
	public class ShellViewModelBase : BindableBase
	{
		private PrideZaFolderSetInfo folderSetInfo;

		public PrideZaFolderSetInfo FolderSetInfo
		{
			get => folderSetInfo;
			private set => SetProperty(ref folderSetInfo, value);
		}

		public string StoredIdeaServiceAppId { get; set; }

		public void SetPrideZaFolderSetInfo(PrideZaFolderSetInfo info)
		{
			FolderSetInfo = info;
		}
	}
}
