/*
 * Sealed class whose only member, a static readonly self-typed field, is null.
 */
namespace DRDModeler
{
    internal sealed class NodeActionDesigner
    {
        protected internal static readonly NodeActionDesigner lastNode;
    }
}
