/*
 * Two sealed classes without static constructors, so each static readonly lastNode field stays
 * null.
 */
namespace DRDModeler
{
    internal sealed class NodeServiceActionDesigner
    {
        protected internal static readonly NodeServiceActionDesigner lastNode;
    }

    internal sealed class NodeServiceContextStack
    {
        protected internal static readonly NodeServiceContextStack lastNode;
    }
}
