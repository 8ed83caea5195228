/*
 * Two sealed classes without instance state; each static readonly lastNode field reads as null.
 */
namespace DRDModeler
{
    internal sealed class NodeStreamActionDesigner
    {
        protected internal static readonly NodeStreamActionDesigner lastNode;
    }

    internal sealed class NodeStreamContextStack
    {
        protected internal static readonly NodeStreamContextStack lastNode;
    }
}
