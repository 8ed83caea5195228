namespace GALVENO.UI.Services.SettingsPresentation
{
    /// <summary>
    /// The application settings page for the miscellaneous settings: a settings page like the
    /// others, which resets, saves, loads and stores the settings object set as its Model.
    /// </summary>
    public class MiscellaneousSettings : SettingsPagePresenter
    {
    }
}
