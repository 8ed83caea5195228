/*
 * Lists the tiles of the BIM section and reports Product.Bim as its product; both tiles start a
 * module by passing a Module value to the main view model's ActivateModuleCommand.
 */
using System.Collections.Generic;


namespace PrideZa.ViewModels
{
	internal class BimSectionViewModel : SectionViewModel
	{
		public BimSectionViewModel(ViewModel mainViewModel)
			: base(mainViewModel)
		{ }

		public override IEnumerable<ModuleViewModel> Modules
		{
			get 
			{
				// A new list and new tiles are built on every read of the property.
				List<ModuleViewModel> modules = new List<ModuleViewModel>();
			
				modules.Add(new ModuleViewModel(Resources.UITexts.CheckCaption, "AppSrc/Images/icons/ico_check.png", mainViewModel.ActivateModuleCommand, Module.Checkbot));

				modules.Add(new ModuleViewModel(Resources.UITexts.InstallLinksCaption, "pack://application:,,,/CI.MainAppResources;component/Images/Launcher/magicwand-48.png", mainViewModel.ActivateModuleCommand, Module.InstallLink));

				return modules;
			}
		}

		public override Product Product  
		{
			get { return Product.Bim; }
		}

	}
}
