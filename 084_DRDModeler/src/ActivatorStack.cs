/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler

{
	internal sealed class ActivatorStack
	{
		internal static readonly ActivatorStack lineSet;
	}
}
