/*
 * Sealed class with one internal static readonly field that is always null.
 */
namespace DRDModeler
{
    internal sealed class PackageTreeContextStack
    {
        internal static readonly PackageTreeContextStack lastNode;
    }
}
