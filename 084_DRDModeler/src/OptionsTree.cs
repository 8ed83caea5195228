using System.Configuration;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: stores the application settings.</summary>
    internal static class OptionsTree
    {
        internal static void QuotePlugin(ApplicationSettingsBase settings)
        {
            settings.Save();
        }
    }
}
