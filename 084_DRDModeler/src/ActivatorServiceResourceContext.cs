/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorServiceResourceContext
    {
        protected internal static readonly ActivatorServiceResourceContext lineSet;
    }
}
