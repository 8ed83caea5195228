/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorListResourceContext
    {
        protected internal static readonly ActivatorListResourceContext lineSet;
    }
}
