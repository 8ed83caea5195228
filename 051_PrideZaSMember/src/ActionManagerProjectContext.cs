/*
 * Sealed class with a single static readonly field of its own type, unset.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionManagerProjectContext
	{
		protected internal static readonly ActionManagerProjectContext logLength;
	}
}
