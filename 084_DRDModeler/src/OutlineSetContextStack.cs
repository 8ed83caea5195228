/*
 * Sealed class with an internal static readonly self-typed field that holds null.
 */
namespace DRDModeler
{
    internal sealed class OutlineSetContextStack
    {
        internal static readonly OutlineSetContextStack lastNode;
    }
}
