/*
 * Sealed class holding one static readonly field that stays null.
 */
namespace DRDModeler
{
    internal sealed class PackageSetContextStack
    {
        protected internal static readonly PackageSetContextStack lastNode;
    }
}
