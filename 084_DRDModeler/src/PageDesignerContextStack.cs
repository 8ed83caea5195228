/*
 * Sealed class holding one static readonly self-typed field that is never assigned.
 */
namespace DRDModeler
{
    internal sealed class PageDesignerContextStack
    {
        protected internal static readonly PageDesignerContextStack lastNode;
    }
}
