/*
 * Sealed class with an internal static readonly field that is always null.
 */
namespace DRDModeler
{
    internal sealed class PackageQueueContextStack
    {
        internal static readonly PackageQueueContextStack lastNode;
    }
}
