/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionManager
    {
        internal static readonly ActionManager lineSet;
    }
}
