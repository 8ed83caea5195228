/*
 * Two sealed classes, each declaring one static readonly lastNode field of its own type that is
 * null.
 */
namespace DRDModeler
{
    internal sealed class PackageListActionDesigner
    {
        protected internal static readonly PackageListActionDesigner lastNode;
    }

    internal sealed class PackageListContextStack
    {
        protected internal static readonly PackageListContextStack lastNode;
    }
}
