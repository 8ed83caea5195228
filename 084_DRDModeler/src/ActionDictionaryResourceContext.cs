/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionDictionaryResourceContext

    {
        protected internal static readonly ActionDictionaryResourceContext lineSet;
    }
}
