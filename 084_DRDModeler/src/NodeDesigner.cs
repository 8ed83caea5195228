/*
 * Two sealed classes, each with an internal static readonly field left at its null default.
 */
namespace DRDModeler
{
    internal sealed class NodeDesignerActionDesigner
    {
        internal static readonly NodeDesignerActionDesigner lastNode;
    }

    internal sealed class NodeDesignerContextStack
    {
        internal static readonly NodeDesignerContextStack lastNode;
    }
}
