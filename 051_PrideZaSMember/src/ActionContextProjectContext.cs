/*
 * Sealed class with a single self-typed static readonly field, left at null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionContextProjectContext
	{
		protected internal static readonly ActionContextProjectContext logLength;
	}
}
