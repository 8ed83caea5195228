/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionQueueResourceContext
    {
        internal static readonly ActionQueueResourceContext lineSet;
    }
}
