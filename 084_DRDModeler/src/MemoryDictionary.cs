namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: loads the palette settings page's XAML-defined grid.</summary>
    internal static class MemoryDictionary
    {
        internal static void QuotePlugin(DRDModeler.Main.View.PaletteSetting view)
        {
            view.InitializeComponent();
        }
    }
}
