using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type declaring one static field of its own class, null.
	/// </summary>
	internal sealed class ActivatorCollectionProjectContext
	{
		protected internal static readonly ActivatorCollectionProjectContext logLength;
	}
}
