using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with a lone static field of its own type, null.
	/// </summary>
	internal sealed class ActivatorFactoryProjectContext
	{
		protected internal static readonly ActivatorFactoryProjectContext logLength;
	}
}
