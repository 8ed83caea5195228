/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionAttribute
    {
        internal static readonly ActionAttribute lineSet;
    }
}
