using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type declaring one self-typed static readonly field, left null.
	/// </summary>
	internal sealed class ActivityResolverProjectContext
	{
		internal static readonly ActivityResolverProjectContext logLength;
	}
}
