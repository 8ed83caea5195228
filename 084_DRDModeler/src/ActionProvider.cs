/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionProvider
    {
        internal static readonly ActionProvider lineSet;
    }
}
