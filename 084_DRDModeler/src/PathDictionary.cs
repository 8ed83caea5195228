using System.IO;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: a reader of a text.</summary>
    internal static class PathDictionary
    {
        internal static StringReader QuotePlugin(string text)
        {
            return new StringReader(text);
        }
    }
}
