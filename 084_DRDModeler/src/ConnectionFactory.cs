using System.Windows.Controls;

namespace DRDModeler
{
    /// <summary>A holder of the DRD modeler's navigator: adds an element to items.</summary>
    internal static class ConnectionFactory
    {
        internal static int QuotePlugin(ItemCollection items, object element)
        {
            return items.Add(element);
        }
    }
}
