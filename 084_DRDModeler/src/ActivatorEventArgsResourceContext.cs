/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorEventArgsResourceContext
    {
        protected internal static readonly ActivatorEventArgsResourceContext lineSet;
    }
}
