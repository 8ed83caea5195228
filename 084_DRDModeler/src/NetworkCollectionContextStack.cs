/*
 * Sealed class whose one static readonly self-typed field is never set, so it is always null.
 */
namespace DRDModeler
{
    internal sealed class NetworkCollectionContextStack
    {
        protected internal static readonly NetworkCollectionContextStack lastNode;
    }
}
