/*
 * Wraps one pre-design settings object as store state. Copies share the same reference, and the
 * tag is a fixed interface name, so it does not depend on PDSettings being set.
 */
using CI.ApplicationSettings.PreDesign;
using PrideZa.SettingsStore.Properties;

namespace PrideZa.SettingsStore.States
{
    /// <inheritdoc/>
    public class PDSettingsState : ISettingsState
    {
        public PDSettingsState()
        {

        }

        public PDSettingsState(IPDSettings pDSettings)
        {
            PDSettings = pDSettings;
        }

        public PDSettingsState(PDSettingsState source)
        {
            PDSettings = source.PDSettings;
        }

        public IPDSettings PDSettings { get; set; }

        public string GetDisplayName() => Resource.PreDesign;

        public string GetSettingsTag() => nameof(IPDSettings);
    }
}
