/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorLoaderPcitureEditor
    {
        internal static readonly ActivatorLoaderPcitureEditor lineSet;
    }
}
