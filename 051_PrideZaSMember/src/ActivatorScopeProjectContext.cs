using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with a single static readonly field of its own class.
	/// </summary>
	internal sealed class ActivatorScopeProjectContext
	{
		protected internal static readonly ActivatorScopeProjectContext logLength;
	}
}
