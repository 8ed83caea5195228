/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.Runtime;

namespace DRDModeler
{
	internal sealed class ActivatorLoaderResourceContext
	{
		internal static readonly ActivatorLoaderResourceContext lineSet;
	}
}
