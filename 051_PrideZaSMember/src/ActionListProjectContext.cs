/*
 * Declares one sealed type with an unassigned static readonly self-typed field.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionListProjectContext
	{
		internal static readonly ActionListProjectContext logLength;
	}
}
