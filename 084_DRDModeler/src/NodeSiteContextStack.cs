/*
 * Sealed class holding a static readonly field that keeps its null default.
 */
namespace DRDModeler
{
    internal sealed class NodeSiteContextStack
    {
        protected internal static readonly NodeSiteContextStack lastNode;
    }
}
