/*
 * Sealed type whose sole member is an unassigned static field of its type.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionQueueProjectContext
	{
		protected internal static readonly ActionQueueProjectContext logLength;
	}
}
