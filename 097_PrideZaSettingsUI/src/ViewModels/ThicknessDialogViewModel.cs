using CI.ApplicationSettings.PreDesign;
using SyneLin.WsLibCssService;

namespace PrideZa.SettingsUI.ViewModels
{
	/// <summary>
	/// The thickness dialog of the cost settings (a weld size, a welded plate's thickness): its title,
	/// the code and the rounding it was opened with, and the <see cref="Size"/> entered, which the cost
	/// tree reads once the dialog is confirmed.
	/// </summary>
	public class ThicknessDialogViewModel : ViewModelBase.BindableBase
	{
		private double size;

		public ThicknessDialogViewModel(string title, CodeType codeType, PreferredRounding rounding)
		{
			Title = title;
			CodeType = codeType;
			Rounding = rounding;
		}

		public string Title { get; }

		public CodeType CodeType { get; }

		public PreferredRounding Rounding { get; }

		/// <summary>Gets or sets the thickness entered, in the stored thickness unit.</summary>
		public double Size
		{
			get => size;
			set => SetProperty(ref size, value);
		}
	}
}
