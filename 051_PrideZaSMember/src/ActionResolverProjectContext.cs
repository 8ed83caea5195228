/*
 * Declares one sealed class with only a null static field of its type.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionResolverProjectContext
	{
		protected internal static readonly ActionResolverProjectContext logLength;
	}
}
