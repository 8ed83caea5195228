namespace DRDModeler
{
    /// <summary>
    /// The DRD editor's hidden string table. It decodes nothing: a text comes back as its key ("#13257").
    /// </summary>
    internal static class OutlineTree
    {
        internal static string QuotePlugin(int key)
        {
            return "#" + key;
        }
    }
}
