/*
 * Two sealed classes whose single static readonly self-typed fields both stay at null.
 */
namespace DRDModeler
{
    internal sealed class PackageInvokerActionDesigner
    {
        protected internal static readonly PackageInvokerActionDesigner lastNode;
    }

    internal sealed class PackageInvokerContextStack
    {
        internal static readonly PackageInvokerContextStack lastNode;
    }
}
