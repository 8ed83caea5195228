/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.CodeDom;
using System.Runtime;

namespace DRDModeler

{
	internal sealed class ActivatorManager
	{
		internal static readonly ActivatorManager lineSet;
	}
}
