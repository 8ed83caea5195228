/*
 * Sealed class with one static field of its own type and no initializer.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionConverterProjectContext
	{
		internal static readonly ActionConverterProjectContext logLength;
	}
}
