/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorLayout
    {
        protected internal static readonly ActivatorLayout lineSet;
    }
}
