/*
 * Sealed type with one static field of its own class, never initialized.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionHelperProjectContext
	{
		internal static readonly ActionHelperProjectContext logLength;
	}
}
