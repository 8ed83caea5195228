/*
 * Sealed class; both static readonly self-typed fields are unassigned, so null.
 */
namespace DRDModeler
{
    internal sealed class ActionDictionary
    {
        protected internal static readonly ActionDictionary lineSet;
        internal static readonly ActionDictionary containerEnabled;
    }
}
