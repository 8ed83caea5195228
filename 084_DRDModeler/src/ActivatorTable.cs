/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
	internal sealed class ActivatorTable
	{
		protected internal static readonly ActivatorTable lineSet;
	}
}
