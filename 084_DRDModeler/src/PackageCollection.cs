/*
 * Two sealed classes, each carrying only a static readonly field of its own type that is never
 * set, so it is null.
 */
namespace DRDModeler
{
    internal sealed class PackageCollectionActionDesigner
    {
        internal static readonly PackageCollectionActionDesigner lastNode;
    }

    internal sealed class PackageCollectionContextStack
    {
        protected internal static readonly PackageCollectionContextStack lastNode;
    }
}
