/*
 * Sealed class with a single static readonly field that keeps the value null.
 */
namespace DRDModeler
{
    internal sealed class NetworkTypeContextStack
    {
        protected internal static readonly NetworkTypeContextStack lastNode;
    }
}
