using System.IO;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: closes a writer.</summary>
    internal static class SolutionOptions
    {
        internal static void QuotePlugin(TextWriter writer)
        {
            writer.Close();
        }
    }
}
