/*
 * Sealed class holding lastNode and idCollection, static readonly fields of its own type that are
 * both null.
 */
namespace DRDModeler
{
    internal sealed class PackageTypeContextStack
    {
        protected internal static readonly PackageTypeContextStack lastNode;
        internal static readonly PackageTypeContextStack idCollection;
    }
}
