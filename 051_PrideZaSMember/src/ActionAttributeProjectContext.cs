/*
 * Sealed type holding one self-typed static readonly field that has no initializer.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionAttributeProjectContext
	{
		internal static readonly ActionAttributeProjectContext logLength;
	}
}
