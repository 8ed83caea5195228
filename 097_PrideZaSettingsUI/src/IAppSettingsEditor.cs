namespace PrideZa.SettingsUI
{
    /// <summary>
    /// Lets the user edit the application settings in the settings dialog; true when they were saved.
    /// </summary>
    public interface IAppSettingsEditor
    {
        bool EditSettings(CI.ProjectData.IAppSettings appSettingsService);
    }
}
