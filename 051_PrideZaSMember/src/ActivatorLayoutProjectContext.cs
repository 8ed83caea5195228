using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with only a static readonly self-typed field, never assigned.
	/// </summary>
	internal sealed class ActivatorLayoutProjectContext
	{
		protected internal static readonly ActivatorLayoutProjectContext logLength;
	}
}
