namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: the type of a type handle.</summary>
    internal static class NetworkInfo
    {
        internal static System.Type QuotePlugin(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }
    }
}
