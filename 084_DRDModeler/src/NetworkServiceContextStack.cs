/*
 * Sealed class carrying one static readonly field that nothing sets, so it is null.
 */
namespace DRDModeler
{
    internal sealed class NetworkServiceContextStack
    {
        internal static readonly NetworkServiceContextStack lastNode;
    }
}
