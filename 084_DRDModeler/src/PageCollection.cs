/*
 * Two sealed classes, each with an internal static readonly self-typed field that nothing sets.
 */
namespace DRDModeler
{
    internal sealed class PageCollectionActionDesigner
    {
        internal static readonly PageCollectionActionDesigner lastNode;
    }

    internal sealed class PageCollectionContextStack
    {
        internal static readonly PageCollectionContextStack lastNode;
    }
}
