namespace DRDModeler
{
    /// <summary>A holder of the DRD modeler's navigator: the value its extra button is given first.</summary>
    internal static class ProcessToken
    {
        // What this holder stands for is in no file: it takes nothing, so it gives its type's default.
        internal static object QuotePlugin()
        {
            return null;
        }
    }
}
