using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class declaring a single static readonly self-typed field, null.
	/// </summary>
	internal sealed class ActivatorProjectContext
	{
		protected internal static readonly ActivatorProjectContext logLength;
	}
}
