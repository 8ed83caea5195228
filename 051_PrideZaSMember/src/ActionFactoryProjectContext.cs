/*
 * One sealed class with a static field of its own type that stays null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionFactoryProjectContext
	{
		internal static readonly ActionFactoryProjectContext logLength;
	}
}
