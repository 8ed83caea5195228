/*
 * Sealed class with one static readonly field that always reads as null.
 */
namespace DRDModeler
{
    internal sealed class NodeInvokerContextStack
    {
        protected internal static readonly NodeInvokerContextStack lastNode;
    }
}
