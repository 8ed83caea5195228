/*
 * Sealed class with a single static readonly field that reads as null.
 */
namespace DRDModeler
{
    internal sealed class PageConverterContextStack
    {
        protected internal static readonly PageConverterContextStack lastNode;
    }
}
