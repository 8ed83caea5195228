/*
 * Sealed class declaring one static readonly self-typed field left null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionResolverDirectoryHelper
	{
		internal static readonly ActionResolverDirectoryHelper logLength;
	}
}
