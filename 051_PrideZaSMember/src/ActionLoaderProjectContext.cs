/*
 * Sealed type holding one self-typed static readonly field without initializer.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionLoaderProjectContext
	{
		internal static readonly ActionLoaderProjectContext logLength;
	}
}
