/*
 * Declares two sealed classes, each carrying one static readonly lastNode field that stays null.
 */
namespace DRDModeler
{
    internal sealed class OutlineQueueActionDesigner
    {
        protected internal static readonly OutlineQueueActionDesigner lastNode;
    }

    internal sealed class OutlineQueueContextStack
    {
        protected internal static readonly OutlineQueueContextStack lastNode;
    }
}
