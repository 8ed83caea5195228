/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionLoaderResourceContext
    {
        internal static readonly ActionLoaderResourceContext lineSet;
    }
}
