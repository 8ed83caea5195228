/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionLayout
    {
        internal static readonly ActionLayout lineSet;
    }
}
