/*
 * Sealed class with a single static readonly lastNode field that is null.
 */
namespace DRDModeler
{
    internal sealed class OutlineSiteContextStack
    {
        protected internal static readonly OutlineSiteContextStack lastNode;
    }
}
