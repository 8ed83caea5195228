/*
 * Sealed class whose only member is a static readonly field that is null.
 */
namespace DRDModeler
{
    internal sealed class OutlineProviderContextStack
    {
        protected internal static readonly OutlineProviderContextStack lastNode;
    }
}
