/*
 * Sealed class with one internal static readonly field that is always null.
 */
namespace DRDModeler
{
    internal sealed class OutlineScopeContextStack
    {
        internal static readonly OutlineScopeContextStack lastNode;
    }
}
