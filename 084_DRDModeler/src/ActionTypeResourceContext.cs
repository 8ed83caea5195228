/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionTypeResourceContext
    {
        protected internal static readonly ActionTypeResourceContext lineSet;
    }
}
