/*
 * Sealed class holding two static readonly self-typed fields, lastNode and idCollection, and
 * neither is assigned.
 */
namespace DRDModeler
{
    internal sealed class OutlineFactoryContextStack
    {
        protected internal static readonly OutlineFactoryContextStack lastNode;
        internal static readonly OutlineFactoryContextStack idCollection;
    }
}
