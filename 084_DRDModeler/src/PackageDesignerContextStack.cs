/*
 * Sealed class with an internal static readonly field that is never assigned.
 */
namespace DRDModeler
{
    internal sealed class PackageDesignerContextStack
    {
        internal static readonly PackageDesignerContextStack lastNode;
    }
}
