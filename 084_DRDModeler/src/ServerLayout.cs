namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: loads the DXF line load ribbon group's XAML-defined content.</summary>
    internal static class ServerLayout
    {
        internal static void QuotePlugin(DRDModeler.PlugIn.DxfSelector.LineLoadDxfSelectionRibbonGroup group)
        {
            group.InitializeComponent();
        }
    }
}
