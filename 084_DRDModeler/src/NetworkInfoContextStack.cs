/*
 * Sealed class with a single static readonly field that keeps its null default.
 */
namespace DRDModeler
{
    internal sealed class NetworkInfoContextStack
    {
        internal static readonly NetworkInfoContextStack lastNode;
    }
}
