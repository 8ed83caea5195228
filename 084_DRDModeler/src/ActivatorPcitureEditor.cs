/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler

{
	internal sealed class ActivatorPcitureEditor
	{
		protected internal static readonly ActivatorPcitureEditor lineSet;
	}
}
