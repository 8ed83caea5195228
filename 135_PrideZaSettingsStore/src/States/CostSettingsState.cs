/*
 * Wraps one cost settings object as store state. Copies share the source's settings reference
 * instead of cloning it.
 */
using CI.ApplicationSettings.Cost;

using PrideZa.SettingsStore.Properties;

namespace PrideZa.SettingsStore.States
{
    /// <inheritdoc/>
    public class CostSettingsState : ISettingsState
    {
        public CostSettingsState()
        {

        }

        public CostSettingsState(ICostSettings costSettings)
        {
            CostSettings = costSettings;
        }

        public CostSettingsState(CostSettingsState source)
        {
            CostSettings = source.CostSettings;
            // Reads the source's currency, so the source must already have CostSettings set, or
            // this constructor throws.
            previousCurrency = source.CostSettings.Currency;
        }

        public ICostSettings CostSettings { get; set; }

        private string previousCurrency { get; }

        public string GetDisplayName() => Resource.Cost;

        public string GetSettingsTag() => nameof(ICostSettings);
    }
}
