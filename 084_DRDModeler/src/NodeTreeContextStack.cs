/*
 * Declares a sealed class whose self-typed static readonly field is null.
 */
namespace DRDModeler
{
    internal sealed class NodeTreeContextStack
    {
        internal static readonly NodeTreeContextStack lastNode;
    }
}
