using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with only a self-typed static field, left at null.
	/// </summary>
	internal sealed class ActivatorProviderProjectContext
	{
		internal static readonly ActivatorProviderProjectContext logLength;
	}
}
