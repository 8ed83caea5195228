/*
 * Sealed class whose only field, which is static and readonly, is always null.
 */
namespace DRDModeler
{
    internal sealed class NodeSetContextStack
    {
        protected internal static readonly NodeSetContextStack lastNode;
    }
}
