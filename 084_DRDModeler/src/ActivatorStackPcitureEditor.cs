/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
	internal sealed class ActivatorStackPcitureEditor
    {
        protected internal static readonly ActivatorStackPcitureEditor lineSet;
    }
}
