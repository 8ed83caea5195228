using System.Text;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: the text of a text buffer.</summary>
    internal static class TreeNodeManager
    {
        internal static string QuotePlugin(StringBuilder buffer)
        {
            return buffer.ToString();
        }
    }
}
