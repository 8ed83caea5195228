/*
 * Sealed class holding one static readonly field, which is null because nothing sets it.
 */
namespace DRDModeler
{
    internal sealed class NodeFactoryContextStack
    {
        protected internal static readonly NodeFactoryContextStack lastNode;
    }
}
