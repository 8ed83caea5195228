/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionSetResourceContext
    {
        protected internal static readonly ActionSetResourceContext lineSet;
    }
}
