namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: loads the ribbon bar's XAML-defined ribbon.</summary>
    internal static class ProcessTable
    {
        internal static void QuotePlugin(DRDModeler.Main.Framework.RibbonBar view)
        {
            view.InitializeComponent();
        }
    }
}
