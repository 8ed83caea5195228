/*
 * Sealed class holding one never-assigned static field of its own type.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionOptionsProjectContext
	{
		internal static readonly ActionOptionsProjectContext logLength;
	}
}
