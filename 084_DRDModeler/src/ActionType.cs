/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionType
    {
        protected internal static readonly ActionType lineSet;
    }
}
