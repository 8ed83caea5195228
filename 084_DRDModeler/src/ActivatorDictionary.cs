/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorDictionary
    {
        protected internal static readonly ActivatorDictionary lineSet;
    }
}
