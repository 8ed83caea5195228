/*
 * Sealed class with an internal static readonly field that is left null.
 */
namespace DRDModeler
{
    internal sealed class PageDictionaryContextStack
    {
        internal static readonly PageDictionaryContextStack lastNode;
    }
}
