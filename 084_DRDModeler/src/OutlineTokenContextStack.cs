/*
 * Sealed class with only a static readonly self-typed field, which is null.
 */
namespace DRDModeler
{
    internal sealed class OutlineTokenContextStack
    {
        protected internal static readonly OutlineTokenContextStack lastNode;
    }
}
