/*
 * Sealed type with a single self-typed static field that nothing assigns.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionDictionaryProjectContext
	{
		protected internal static readonly ActionDictionaryProjectContext logLength;
	}
}
