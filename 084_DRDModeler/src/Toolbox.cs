namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: the application's settings, where the palette manager falls back to them.</summary>
    internal static class Toolbox
    {
        internal static System.Configuration.ApplicationSettingsBase QuotePlugin()
        {
            return DRDModeler.Properties.Settings.Default;
        }
    }
}
