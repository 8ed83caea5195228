/*
 * Sealed class exposing only an internal static readonly field, which is left null.
 */
namespace DRDModeler
{
    internal sealed class NodeListContextStack
    {
        internal static readonly NodeListContextStack lastNode;
    }
}
