/*
 * Declares a sealed class whose internal static readonly field stays null.
 */
namespace DRDModeler
{
    internal sealed class OutlineTableContextStack
    {
        internal static readonly OutlineTableContextStack lastNode;
    }
}
