/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorLayoutResourceContext
    {
        protected internal static readonly ActivatorLayoutResourceContext lineSet;
    }
}
