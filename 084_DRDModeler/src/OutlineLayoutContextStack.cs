/*
 * Sealed class holding a single internal static readonly field that is null.
 */
namespace DRDModeler
{
    internal sealed class OutlineLayoutContextStack
    {
        internal static readonly OutlineLayoutContextStack lastNode;
    }
}
