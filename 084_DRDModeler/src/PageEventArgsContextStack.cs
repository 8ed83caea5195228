/*
 * Sealed class with one internal static readonly field that stays null.
 */
namespace DRDModeler
{
    internal sealed class PageEventArgsContextStack
    {
        internal static readonly PageEventArgsContextStack lastNode;
    }
}
