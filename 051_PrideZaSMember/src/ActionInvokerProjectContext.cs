/*
 * One sealed class holding a self-typed static readonly field left unassigned.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionInvokerProjectContext
	{
		protected internal static readonly ActionInvokerProjectContext logLength;
	}
}
