using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding a lone static field of its type, never set.
	/// </summary>
	internal sealed class ActivatorResolverProjectContext
	{
		protected internal static readonly ActivatorResolverProjectContext logLength;
	}
}
