/*
 * Two sealed classes, each with an internal static readonly field that is never set.
 */
namespace DRDModeler
{
    internal sealed class NodeScopeActionDesigner
    {
        internal static readonly NodeScopeActionDesigner lastNode;
    }

    internal sealed class NodeScopeContextStack
    {
        internal static readonly NodeScopeContextStack lastNode;
    }
}
