/*
 * Two sealed classes; neither has a static constructor, so their static readonly lastNode fields
 * stay null.
 */
namespace DRDModeler
{
    internal sealed class NetworkScopeActionDesigner
    {
        internal static readonly NetworkScopeActionDesigner lastNode;
    }

    internal sealed class NetworkScopeContextStack
    {
        protected internal static readonly NetworkScopeContextStack lastNode;
    }
}
