/*
 * Pairs two sealed classes whose single static readonly fields are both left null.
 */
namespace DRDModeler
{
    internal sealed class NodeTableActionDesigner
    {
        protected internal static readonly NodeTableActionDesigner lastNode;
    }

    internal sealed class NodeTableContextStack
    {
        internal static readonly NodeTableContextStack lastNode;
    }
}
