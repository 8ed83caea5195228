/*
 * Sealed class with one internal static readonly field that stays null.
 */
namespace DRDModeler
{
    internal sealed class NodeTokenContextStack
    {
        internal static readonly NodeTokenContextStack lastNode;
    }
}
