using System.Configuration;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: sets a settings value by its name.</summary>
    internal static class MenuItemConverter
    {
        internal static void QuotePlugin(SettingsBase settings, string name, object value)
        {
            settings[name] = value;
        }
    }
}
