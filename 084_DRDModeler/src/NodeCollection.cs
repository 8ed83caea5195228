/*
 * Pairs two sealed classes; the lastNode field in each has no initializer, so it reads as null.
 */
namespace DRDModeler
{
    internal sealed class NodeCollectionActionDesigner
    {
        protected internal static readonly NodeCollectionActionDesigner lastNode;
    }

    internal sealed class NodeCollectionContextStack
    {
        internal static readonly NodeCollectionContextStack lastNode;
    }
}
