using System.Text;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: a new text buffer.</summary>
    internal static class VectorSettings
    {
        internal static StringBuilder QuotePlugin()
        {
            return new StringBuilder();
        }
    }
}
