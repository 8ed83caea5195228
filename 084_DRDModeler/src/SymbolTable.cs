using System.IO;
using System.Text;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: a writer into a text buffer.</summary>
    internal static class SymbolTable
    {
        internal static StringWriter QuotePlugin(StringBuilder buffer)
        {
            return new StringWriter(buffer);
        }
    }
}
