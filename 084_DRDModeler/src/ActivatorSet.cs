/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorSet
    {
        protected internal static readonly ActivatorSet lineSet;
    }
}
