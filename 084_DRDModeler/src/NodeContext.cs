/*
 * Two sealed classes, each holding only a static readonly self-typed field that is always null.
 */
namespace DRDModeler
{
    internal sealed class NodeContextContextStack
    {
        protected internal static readonly NodeContextContextStack lastNode;
    }

    internal sealed class NodeContextStack
    {
        protected internal static readonly NodeContextStack lastNode;
    }
}
