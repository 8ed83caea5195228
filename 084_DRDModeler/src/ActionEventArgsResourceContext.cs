/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionEventArgsResourceContext
    {
        protected internal static readonly ActionEventArgsResourceContext lineSet;
    }
}
