/*
 * Two sealed classes; each static readonly lastNode field is never initialized, so any reader gets
 * null.
 */
namespace DRDModeler
{
    internal sealed class NetworkInvokerActionDesigner
    {
        protected internal static readonly NetworkInvokerActionDesigner lastNode;
    }

    internal sealed class NetworkInvokerContextStack
    {
        internal static readonly NetworkInvokerContextStack lastNode;
    }
}
