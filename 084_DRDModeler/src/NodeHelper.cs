/*
 * Both sealed classes carry a lone static readonly field of their own type, left null.
 */
namespace DRDModeler
{
    internal sealed class NodeHelperActionDesigner
    {
        protected internal static readonly NodeHelperActionDesigner lastNode;
    }

    internal sealed class NodeHelperContextStack
    {
        internal static readonly NodeHelperContextStack lastNode;
    }
}
