/*
 * Sealed class exposing one internal static readonly field that stays null.
 */
namespace DRDModeler
{
    internal sealed class PageAttributeContextStack
    {
        internal static readonly PageAttributeContextStack lastNode;
    }
}
