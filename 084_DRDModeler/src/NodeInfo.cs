/*
 * Two sealed classes; the context stack adds idCollection beside lastNode, and all these static
 * readonly fields stay null.
 */
namespace DRDModeler
{
    internal sealed class NodeInfoActionDesigner
    {
        protected internal static readonly NodeInfoActionDesigner lastNode;
    }

    internal sealed class NodeInfoContextStack
    {
        protected internal static readonly NodeInfoContextStack lastNode;
        internal static readonly NodeInfoContextStack idCollection;
    }
}
