using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type declaring a single self-typed static readonly field, left null.
	/// </summary>
	internal sealed class ActivatorTokenProjectContext
	{
		protected internal static readonly ActivatorTokenProjectContext logLength;
	}
}
