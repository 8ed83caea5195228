/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorDictionaryPcitureEditor
    {
        internal static readonly ActivatorDictionaryPcitureEditor lineSet;
    }
}
