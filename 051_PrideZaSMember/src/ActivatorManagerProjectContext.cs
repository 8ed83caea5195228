using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with a lone self-typed static readonly field, unset.
	/// </summary>
	internal sealed class ActivatorManagerProjectContext
	{
		protected internal static readonly ActivatorManagerProjectContext logLength;
	}
}
