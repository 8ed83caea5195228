using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with one static readonly field of its own type, null.
	/// </summary>
	internal sealed class ActivatorResolverDirectoryHelper
	{
		protected internal static readonly ActivatorResolverDirectoryHelper logLength;
	}
}
