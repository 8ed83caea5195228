/*
 * Declares a sealed class whose static readonly field is never set.
 */
namespace DRDModeler
{
    internal sealed class OutlineInvokerContextStack
    {
        protected internal static readonly OutlineInvokerContextStack lastNode;
    }
}
