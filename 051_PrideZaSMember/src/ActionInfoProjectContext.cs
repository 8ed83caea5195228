/*
 * Sealed class with a single self-typed static field and no initializer.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionInfoProjectContext
	{
		internal static readonly ActionInfoProjectContext logLength;
	}
}
