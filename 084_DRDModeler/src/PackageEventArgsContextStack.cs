/*
 * Sealed class holding a lone internal static readonly field that is null.
 */
namespace DRDModeler
{
    internal sealed class PackageEventArgsContextStack
    {
        internal static readonly PackageEventArgsContextStack lastNode;
    }
}
