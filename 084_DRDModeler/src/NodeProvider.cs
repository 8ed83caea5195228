/*
 * Declares two sealed classes with one static readonly self-typed field each; both fields stay
 * null.
 */
namespace DRDModeler
{
    internal sealed class NodeProviderActionDesigner
    {
        internal static readonly NodeProviderActionDesigner lastNode;
    }

    internal sealed class NodeProviderContextStack
    {
        protected internal static readonly NodeProviderContextStack lastNode;
    }
}
