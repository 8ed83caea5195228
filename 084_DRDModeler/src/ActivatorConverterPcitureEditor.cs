/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorConverterPcitureEditor
    {
        internal static readonly ActivatorConverterPcitureEditor lineSet;
    }
}
