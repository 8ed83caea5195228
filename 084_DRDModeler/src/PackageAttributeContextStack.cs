/*
 * Sealed class with one static readonly field that stays null.
 */
namespace DRDModeler
{
    internal sealed class PackageAttributeContextStack
    {
        protected internal static readonly PackageAttributeContextStack lastNode;
    }
}
