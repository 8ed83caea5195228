/*
 * Declares a sealed class whose internal static readonly field stays null.
 */
namespace DRDModeler
{
    internal sealed class NodeLayoutContextStack
    {
        internal static readonly NodeLayoutContextStack lastNode;
    }
}
