using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with a lone static readonly self-typed field, left null.
	/// </summary>
	internal sealed class ActionTypeProjectContext
	{
		protected internal static readonly ActionTypeProjectContext logLength;
	}
}
