/*
 * Sealed class with two static readonly self-typed fields, lastNode and idCollection, which are
 * both null.
 */
namespace DRDModeler
{
    internal sealed class OptionsStackContextStack
    {
        internal static readonly OptionsStackContextStack lastNode;
        protected internal static readonly OptionsStackContextStack idCollection;
    }
}
