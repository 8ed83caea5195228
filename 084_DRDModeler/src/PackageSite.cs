/*
 * Two sealed classes, each with one static readonly field that nothing assigns.
 */
namespace DRDModeler
{
    internal sealed class PackageSiteActionDesigner
    {
        protected internal static readonly PackageSiteActionDesigner lastNode;
    }

    internal sealed class PackageSiteContextStack
    {
        internal static readonly PackageSiteContextStack lastNode;
    }
}
