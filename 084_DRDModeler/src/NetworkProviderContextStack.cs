/*
 * Sealed class whose sole member, a static readonly self-typed field, remains null.
 */
namespace DRDModeler
{
    internal sealed class NetworkProviderContextStack
    {
        protected internal static readonly NetworkProviderContextStack lastNode;
    }
}
