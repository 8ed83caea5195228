/*
 * Declares two sealed classes; each carries only a static readonly field that nothing ever
 * assigns.
 */
namespace DRDModeler
{
    internal sealed class PackageInfoActionDesigner
    {
        protected internal static readonly PackageInfoActionDesigner lastNode;
    }

    internal sealed class PackageInfoContextStack
    {
        protected internal static readonly PackageInfoContextStack lastNode;
    }
}
