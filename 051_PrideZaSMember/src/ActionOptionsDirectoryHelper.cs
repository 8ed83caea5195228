/*
 * Sealed type declaring only a self-typed static field that remains null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionOptionsDirectoryHelper
	{
		internal static readonly ActionOptionsDirectoryHelper logLength;
	}
}
