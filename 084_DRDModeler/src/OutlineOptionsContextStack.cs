/*
 * Sealed class with a lone static readonly field left at null.
 */
namespace DRDModeler
{
    internal sealed class OutlineOptionsContextStack
    {
        protected internal static readonly OutlineOptionsContextStack lastNode;
    }
}
