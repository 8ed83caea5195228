/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorDictionaryResourceContext
    {
        protected internal static readonly ActivatorDictionaryResourceContext lineSet;
    }
}
