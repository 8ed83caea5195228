/*
 * Sealed class exposing one internal static readonly field that is null.
 */
namespace DRDModeler
{
    internal sealed class PackageDictionaryContextStack
    {
        internal static readonly PackageDictionaryContextStack lastNode;
    }
}
