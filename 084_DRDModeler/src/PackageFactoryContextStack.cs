/*
 * Sealed class with one static readonly self-typed field that stays null.
 */
namespace DRDModeler
{
    internal sealed class PackageFactoryContextStack
    {
        protected internal static readonly PackageFactoryContextStack lastNode;
    }
}
