/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorList
    {
        protected internal static readonly ActivatorList lineSet;
    }
}
