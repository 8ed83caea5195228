/*
 * Declares two sealed classes whose only content is a static readonly field that nothing ever
 * assigns.
 */
namespace DRDModeler
{
    internal sealed class NetworkQueueActionDesigner
    {
        protected internal static readonly NetworkQueueActionDesigner lastNode;
    }

    internal sealed class NetworkQueueContextStack
    {
        protected internal static readonly NetworkQueueContextStack lastNode;
    }
}
