/*
 * Sealed class with two static readonly fields of its own type, lastNode and idCollection, which
 * are both null.
 */
namespace DRDModeler
{
    internal sealed class OutlineListContextStack
    {
        protected internal static readonly OutlineListContextStack lastNode;
        internal static readonly OutlineListContextStack idCollection;
    }
}
