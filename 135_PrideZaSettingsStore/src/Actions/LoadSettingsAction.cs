/*
 * Redux action carrying a replacement settings object, which a reducer takes as its state's
 * settings when it matches that reducer's settings interface.
 */
using CI.ApplicationSettings;
using Redux;

namespace PrideZa.SettingsStore.Actions
{
    public class LoadSettingsAction : IAction
    {
        public LoadSettingsAction(ISettings settings)
        {
            Settings = settings;
        }

        public ISettings Settings { get; set; }

        public override string ToString()
        {
            return "LoadSettingsAction invoked";
        }
    }
}
