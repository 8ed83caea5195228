/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionHelperResourceContext
    {
        protected internal static readonly ActionHelperResourceContext lineSet;
    }
}
