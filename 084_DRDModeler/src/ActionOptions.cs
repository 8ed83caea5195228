/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionOptions
    {
        internal static readonly ActionOptions lineSet;
    }
}
