/*
 * Two sealed classes; the action designer holds two static readonly self-typed fields, lastNode
 * and idCollection, and nothing assigns any field here.
 */
namespace DRDModeler
{
    internal sealed class NodeManagerActionDesigner
    {
        internal static readonly NodeManagerActionDesigner lastNode;
        protected internal static readonly NodeManagerActionDesigner idCollection;
    }

    internal sealed class NodeManagerContextStack
    {
        internal static readonly NodeManagerContextStack lastNode;
    }
}
