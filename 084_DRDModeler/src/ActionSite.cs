/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionSite
    {
        protected internal static readonly ActionSite lineSet;
    }
}
