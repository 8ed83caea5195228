using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type declaring one self-typed static field with no initializer.
	/// </summary>
	internal sealed class ActionStackDirectoryHelper
	{
		protected internal static readonly ActionStackDirectoryHelper logLength;
	}
}
