namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: sets a grid row's height.</summary>
    internal static class AddinContext
    {
        internal static void QuotePlugin(System.Windows.Controls.RowDefinition row, System.Windows.GridLength height)
        {
            row.Height = height;
        }
    }
}
