/*
 * Sealed class holding one internal static readonly field that is left null.
 */
namespace DRDModeler
{
    internal sealed class OutlineTreeContextStack
    {
        internal static readonly OutlineTreeContextStack lastNode;
    }
}
