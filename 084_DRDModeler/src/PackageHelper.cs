/*
 * Two sealed classes, each with a static readonly lastNode field that has no initializer, so it is
 * null.
 */
namespace DRDModeler
{
    internal sealed class PackageHelperActionDesigner
    {
        protected internal static readonly PackageHelperActionDesigner lastNode;
    }

    internal sealed class PackageHelperContextStack
    {
        protected internal static readonly PackageHelperContextStack lastNode;
    }
}
