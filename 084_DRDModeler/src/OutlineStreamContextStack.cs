/*
 * Sealed class exposing one internal static readonly field that is always null.
 */
namespace DRDModeler
{
    internal sealed class OutlineStreamContextStack
    {
        internal static readonly OutlineStreamContextStack lastNode;
    }
}
