using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding a single static readonly self-typed field, never set.
	/// </summary>
	internal sealed class ActivityScopeProjectContext
	{
		internal static readonly ActivityScopeProjectContext logLength;
	}
}
