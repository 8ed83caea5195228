/*
 * Redux action naming a settings type. Each reducer shown answers it by handing its state's
 * current settings to the application settings service.
 */
using CI.ApplicationSettings;
using Redux;

namespace PrideZa.SettingsStore.Actions
{
    public class SaveSettingsAction : IAction
    {
        public SaveSettingsAction(SettingsType settingsType)
        {
            SettingsType = settingsType;
        }

        public SettingsType SettingsType { get; set; }

        public override string ToString()
        {
            return "SaveSettingsAction invoked";
        }
    }
}
