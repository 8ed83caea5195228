/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler

{
    internal sealed class ActionProviderResourceContext
    {
        internal static readonly ActionProviderResourceContext lineSet;
    }
}
