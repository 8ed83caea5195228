/*
 * Two sealed classes whose single static readonly fields each hold null, as none is assigned.
 */
namespace DRDModeler
{
    internal sealed class NetworkSiteActionDesigner
    {
        protected internal static readonly NetworkSiteActionDesigner lastNode;
    }

    internal sealed class NetworkSiteContextStack
    {
        internal static readonly NetworkSiteContextStack lastNode;
    }
}
