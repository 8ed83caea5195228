/*
 * Two sealed classes, each declaring just one static readonly field of its own type, which is
 * never assigned.
 */
namespace DRDModeler
{
    internal sealed class NodeAttributeActionDesigner
    {
        protected internal static readonly NodeAttributeActionDesigner lastNode;
    }

    internal sealed class NodeAttributeContextStack
    {
        protected internal static readonly NodeAttributeContextStack lastNode;
    }
}
