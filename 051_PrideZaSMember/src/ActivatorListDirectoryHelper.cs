using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type declaring one static field of its own type, left null.
	/// </summary>
	internal sealed class ActivatorListDirectoryHelper
	{
		protected internal static readonly ActivatorListDirectoryHelper logLength;
	}
}
