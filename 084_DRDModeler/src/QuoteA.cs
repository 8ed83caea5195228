namespace DRDModeler
{
    /// <summary>
    /// The name under which the check view's image converters reach the DRD editor's hidden string
    /// table: <c>QuoteA.OutlineTree</c> is <see cref="global::DRDModeler.OutlineTree"/>.
    /// </summary>
    internal static class QuoteA
    {
        internal static class OutlineTree
        {
            internal static string QuotePlugin(int key)
            {
                return global::DRDModeler.OutlineTree.QuotePlugin(key);
            }
        }
    }
}
