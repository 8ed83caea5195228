/*
 * Dialog view model for a concrete calculation type. When the dialog opens, it copies the title,
 * image source and description from the dialog parameters into bindable properties through
 * SetProperty. It then sets the dialog's own title from the string resources, so the caller
 * supplies only the three content values.
 */
using PrideZa.Plugin;
using Prism.Services.Dialogs;

namespace PrideZa.SMember.ViewModels.Structure
{
	public class ConcreteCalculationTypeViewModel : GALVENO.UI.Common.Dialogs.ViewModels.DialogViewModelBase
	{
		private string textTitle;

		private string imgSource;

		private string description;

		public string TextTitle
		{
			get
			{
				return textTitle;
			}
			set
			{
				_ = SetProperty(ref textTitle, value, "TextTitle");
			}
		}

		public string ImgSource
		{
			get
			{
				return imgSource;
			}
			set
			{
				_ = SetProperty(ref imgSource, value, "ImgSource");
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				SetProperty(ref description, value, "Description");
			}
		}

		public ConcreteCalculationTypeViewModel()
		{
		}

		public override void OnDialogOpened(IDialogParameters parameters)
		{
			TextTitle = parameters.GetValue<string>("TextTitle");
			ImgSource = parameters.GetValue<string>("ImgSource");
			Description = parameters.GetValue<string>("Description");
			DialogTitle = StringResources.Concrete_Calculation_Type;
		}
	}
}
