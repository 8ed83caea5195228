/*
 * Sealed class with a single static readonly self-typed field left null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionEventArgsProjectContext
	{
		internal static readonly ActionEventArgsProjectContext logLength;
	}
}
