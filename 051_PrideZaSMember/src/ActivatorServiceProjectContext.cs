using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type declaring one static field of its own type, no initializer.
	/// </summary>
	internal sealed class ActivatorServiceProjectContext
	{
		protected internal static readonly ActivatorServiceProjectContext logLength;
	}
}
