/*
 * Two sealed classes; the action designer has both a lastNode and an idCollection static readonly
 * field, and none of the fields here is ever assigned.
 */
namespace DRDModeler
{
    internal sealed class NodeEditorActionDesigner
    {
        internal static readonly NodeEditorActionDesigner lastNode;
        protected internal static readonly NodeEditorActionDesigner idCollection;
    }

    internal sealed class NodeEditorContextStack
    {
        protected internal static readonly NodeEditorContextStack lastNode;
    }
}
