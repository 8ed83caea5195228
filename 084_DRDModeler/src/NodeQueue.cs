/*
 * Two sealed classes, each holding only a static readonly field that is null.
 */
namespace DRDModeler
{
    internal sealed class NodeQueueActionDesigner
    {
        protected internal static readonly NodeQueueActionDesigner lastNode;
    }

    internal sealed class NodeQueueContextStack
    {
        internal static readonly NodeQueueContextStack lastNode;
    }
}
