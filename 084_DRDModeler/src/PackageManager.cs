/*
 * Two sealed classes, each with a single static readonly field that nothing initializes, so it is
 * null.
 */
namespace DRDModeler
{
    internal sealed class PackageManagerActionDesigner
    {
        internal static readonly PackageManagerActionDesigner lastNode;
    }

    internal sealed class PackageManagerContextStack
    {
        protected internal static readonly PackageManagerContextStack lastNode;
    }
}
