/*
 * Two sealed classes holding internal static readonly lastNode fields, both left null.
 */
namespace DRDModeler
{
    internal sealed class PackageStackActionDesigner
    {
        internal static readonly PackageStackActionDesigner lastNode;
    }

    internal sealed class PackageStackContextStack
    {
        internal static readonly PackageStackContextStack lastNode;
    }
}
