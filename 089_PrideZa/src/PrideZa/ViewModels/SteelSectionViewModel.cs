/*
 * Lists the tiles of the steel section and reports Product.Steel: three tiles start modules
 * through ActivateModuleCommand, and two open a web page through OpenInBrowserCommand.
 */
using System.Collections.Generic;


namespace PrideZa.ViewModels
{
	internal class SteelSectionViewModel : SectionViewModel
	{
        /// <summary>
        /// Passed as command parameters; since they are strings, the Module property of their tiles
        /// is null.
        /// </summary>
        private const string ConnectionLiteUrl = "https://connection.example/";
        private const string ConnectionViewerUrl = "https://connection.example/ConnectionViewer";

        public SteelSectionViewModel(ViewModel mainViewModel)
			: base(mainViewModel)
		{ }

		public override IEnumerable<ModuleViewModel> Modules
		{
			get 
			{
				// Built anew on every read; the two web tiles come last, after the three module
				// tiles.
				return new []
				{
					new ModuleViewModel(Resources.UITexts.ConnectionCaption, "AppSrc/Images/icons/ico_connection.png", mainViewModel.ActivateModuleCommand, Module.Connection),
					new ModuleViewModel(Resources.UITexts.MemberNodesCaption, "AppSrc/Images/icons/ico_member.png", mainViewModel.ActivateModuleCommand, Module.Member),	
					new ModuleViewModel(Resources.UITexts.CheckCaption, "AppSrc/Images/icons/ico_check.png", mainViewModel.ActivateModuleCommand, Module.Checkbot),
                    new ModuleViewModel(Resources.UITexts.OpenConnectoinDetailLite, "AppSrc/Images/icons/web.png", mainViewModel.OpenInBrowserCommand, ConnectionLiteUrl),
                    new ModuleViewModel(Resources.UITexts.OpenConnectoinDetailApp, "AppSrc/Images/icons/web.png", mainViewModel.OpenInBrowserCommand, ConnectionViewerUrl)
				};
			}
		}

		public override Product Product  
		{
			get { return Product.Steel; }
		}
	}
}
