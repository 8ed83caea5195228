namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: a grid's row definitions.</summary>
    internal static class StreamCollection
    {
        internal static System.Windows.Controls.RowDefinitionCollection QuotePlugin(System.Windows.Controls.Grid grid)
        {
            return grid.RowDefinitions;
        }
    }
}
