/*
 * Dialog view model that hosts any settings object: when the dialog opens, it takes the object
 * passed under the "ViewModel" parameter and sets the calculation settings title.
 */
using PrideZa.Plugin;
using Prism.Services.Dialogs;

namespace PrideZa.SMember.ViewModels.Structure
{
	public class CalculationSettingsDialogViewModel : GALVENO.UI.Common.Dialogs.ViewModels.DialogViewModelBase
	{
		private object viewModel;

		public object ViewModel
		{
			get
			{
				return viewModel;
			}
			set
			{
				SetProperty(ref viewModel, value, "ViewModel");
			}
		}

		public CalculationSettingsDialogViewModel()
		{
		}

		public override void OnDialogOpened(IDialogParameters parameters)
		{
			ViewModel = parameters.GetValue<object>("ViewModel");
			DialogTitle = StringResources.Result_Calculations_Settings;
		}
	}
}
