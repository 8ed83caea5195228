/*
 * Declares a sealed type with one static readonly self-typed field, null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionProjectContext
	{
		internal static readonly ActionProjectContext logLength;
	}
}
