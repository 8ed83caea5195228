/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.CodeDom;

namespace DRDModeler
{
	internal sealed class ActionPcitureEditor
	{
		internal static readonly ActionPcitureEditor lineSet;
	}
}
