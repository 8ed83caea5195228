/*
 * Two sealed classes, each with one static readonly field of its own type that holds null.
 */
namespace DRDModeler
{
    internal sealed class NodeTypeActionDesigner
    {
        internal static readonly NodeTypeActionDesigner lastNode;
    }

    internal sealed class NodeTypeContextStack
    {
        protected internal static readonly NodeTypeContextStack lastNode;
    }
}
