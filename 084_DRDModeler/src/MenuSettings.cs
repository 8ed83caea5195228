namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: a grid's row definition at an index.</summary>
    internal static class MenuSettings
    {
        internal static System.Windows.Controls.RowDefinition QuotePlugin(System.Windows.Controls.RowDefinitionCollection rows, int index)
        {
            return rows[index];
        }
    }
}
