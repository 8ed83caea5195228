using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with one self-typed static readonly field that remains null.
	/// </summary>
	internal sealed class ActivatorSetProjectContext
	{
		protected internal static readonly ActivatorSetProjectContext logLength;
	}
}
