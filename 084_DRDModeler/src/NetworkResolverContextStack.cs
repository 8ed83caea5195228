/*
 * Holds one internal static readonly field of its own type, which is always null.
 */
namespace DRDModeler
{
    internal sealed class NetworkResolverContextStack
    {
        internal static readonly NetworkResolverContextStack lastNode;
    }
}
