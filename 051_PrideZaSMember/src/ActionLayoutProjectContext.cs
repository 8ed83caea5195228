/*
 * Sealed type with a lone self-typed static field that nothing sets.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionLayoutProjectContext
	{
		internal static readonly ActionLayoutProjectContext logLength;
	}
}
