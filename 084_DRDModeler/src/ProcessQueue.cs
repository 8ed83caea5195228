using System.Configuration;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: reads a settings value by its name.</summary>
    internal static class ProcessQueue
    {
        internal static object QuotePlugin(SettingsBase settings, string name)
        {
            return settings[name];
        }
    }
}
