using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding a single self-typed static readonly field, null.
	/// </summary>
	internal sealed class ActivatorInvokerProjectContext
	{
		internal static readonly ActivatorInvokerProjectContext logLength;
	}
}
