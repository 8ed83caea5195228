namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: the settings the palette manager stores the palette in.</summary>
    internal static class DeviceLoader
    {
        internal static System.Configuration.ApplicationSettingsBase QuotePlugin()
        {
            return DRDModeler.Settings.PaletteSettingsDataManager.Settings;
        }
    }
}
