/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorManagerResourceContext
    {
        internal static readonly ActivatorManagerResourceContext lineSet;
    }
}
