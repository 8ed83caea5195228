/*
 * Sealed class with a lone static readonly field that stays at null.
 */
namespace DRDModeler
{
    internal sealed class NodeResolverContextStack
    {
        protected internal static readonly NodeResolverContextStack lastNode;
    }
}
