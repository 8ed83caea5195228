using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose single self-typed static field has no initializer.
	/// </summary>
	internal sealed class ActivatorListProjectContext
	{
		protected internal static readonly ActivatorListProjectContext logLength;
	}
}
