/*
 * Sealed class with one static readonly field that is never assigned.
 */
namespace DRDModeler
{
    internal sealed class OutlineCollectionContextStack
    {
        protected internal static readonly OutlineCollectionContextStack lastNode;
    }
}
