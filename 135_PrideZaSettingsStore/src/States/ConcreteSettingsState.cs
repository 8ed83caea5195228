/*
 * Wraps one concrete settings object as store state. A copy shares the same settings reference, so
 * a change made through either state shows in both.
 */
using CI.ApplicationSettings.Concrete;
using PrideZa.SettingsStore.Properties;

namespace PrideZa.SettingsStore.States
{
    /// <inheritdoc/>
    public class ConcreteSettingsState : ISettingsState
    {
        public ConcreteSettingsState()
        {

        }

        public ConcreteSettingsState(IConcreteSettings concreteSettings)
        {
            ConcreteSettings = concreteSettings;
        }

        public ConcreteSettingsState(ConcreteSettingsState source)
        {
            ConcreteSettings = source.ConcreteSettings;
        }

        public IConcreteSettings ConcreteSettings { get; set; }

        public string GetDisplayName() => Resource.ConcreteSetup;

        /// <summary>
        /// The tag is a fixed interface name, so it works even while ConcreteSettings is still
        /// null.
        /// </summary>
        public string GetSettingsTag() => nameof(IConcreteSettings);
    }
}
