/*
 * Sealed class exposing a single internal static readonly field that is null.
 */
namespace DRDModeler
{
    internal sealed class OutlineDictionaryContextStack
    {
        internal static readonly OutlineDictionaryContextStack lastNode;
    }
}
