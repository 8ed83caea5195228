/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionManagerResourceContext
    {
        protected internal static readonly ActionManagerResourceContext lineSet;
    }
}
