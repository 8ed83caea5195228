using DRDModeler.Settings;
using SyneLin.DRDesignPresenter;

namespace DRDModeler.Main.View
{
	/// <summary>
	/// The colour palette page of the DRD modeler's preferences (158's PreferencesDialogContext, whose
	/// page is <see cref="PaletteSetting"/>): the user's palette, as the settings keep it, saved again
	/// when the dialog is confirmed.
	/// </summary>
	public class PaletteSettingVM
	{
		/// <summary>
		/// The palette of the user's settings, for the language the dialog opens in.
		/// </summary>
		public PaletteSettingVM(string languageShortName)
		{
			LanguageShortName = languageShortName;
			Model = PaletteSettingsDataManager.Load();
		}

		public string LanguageShortName { get; }

		public PaletteSettingData Model { get; }

		/// <summary>
		/// Keeps the palette as the user's settings.
		/// </summary>
		public void SaveUserPreferences()
		{
			PaletteSettingsDataManager.Save(Model);
		}
	}
}
