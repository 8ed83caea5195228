using System.Windows.Controls;

namespace DRDModeler
{
    /// <summary>A holder of the DRD modeler's navigator: the items of one of its tree's items.</summary>
    internal static class StoreConverter
    {
        internal static ItemCollection QuotePlugin(ItemsControl item)
        {
            return item.Items;
        }
    }
}
