/*
 * Lists the tiles of the concrete section and reports Product.Concrete; its six tiles, from
 * concrete analysis to the check module, each start their module by passing a Module value to the
 * main view model's ActivateModuleCommand.
 */
using System.Collections.Generic;


namespace PrideZa.ViewModels
{
	internal class ConcreteSectionViewModel : SectionViewModel
	{
		public ConcreteSectionViewModel(ViewModel mainViewModel)
			: base(mainViewModel)
		{ }

		public override IEnumerable<ModuleViewModel> Modules
		{
			get 
			{ 
				// The array is rebuilt on every read, so callers get fresh tile objects each time;
				// the order here is the order in which the tiles are enumerated.
				return new []
				{
					new ModuleViewModel(Resources.UITexts.ConcreteAnalysisCaption, "AppSrc/Images/icons/ico_detail.png", mainViewModel.ActivateModuleCommand, Module.Detail), 
					new ModuleViewModel(Resources.UITexts.FlexuralDesignCaption, "AppSrc/Images/icons/ico_flexuraldesign.png", mainViewModel.ActivateModuleCommand, Module.Rcs), 
					new ModuleViewModel(Resources.UITexts.BeamDesignCaption, "AppSrc/Images/icons/ico_beamdesign.png", mainViewModel.ActivateModuleCommand, Module.Beam),
                    new ModuleViewModel(Resources.UITexts.ColumnDesignCaption, "AppSrc/Images/icons/ico_columndesign.png", mainViewModel.ActivateModuleCommand, Module.Column),
					new ModuleViewModel(Resources.UITexts.MemberNodesCaption, "AppSrc/Images/icons/ico_member.png", mainViewModel.ActivateModuleCommand, Module.Member),	
					new ModuleViewModel(Resources.UITexts.CheckCaption, "AppSrc/Images/icons/ico_check.png", mainViewModel.ActivateModuleCommand, Module.Checkbot)
				};
			}
		}

		public override Product Product  
		{
			get { return Product.Concrete; }
		}
	}
}
