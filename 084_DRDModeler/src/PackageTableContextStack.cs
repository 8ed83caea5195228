/*
 * Sealed class with two static readonly self-typed fields, lastNode and idCollection, which are
 * both null.
 */
namespace DRDModeler
{
    internal sealed class PackageTableContextStack
    {
        protected internal static readonly PackageTableContextStack lastNode;
        internal static readonly PackageTableContextStack idCollection;
    }
}
