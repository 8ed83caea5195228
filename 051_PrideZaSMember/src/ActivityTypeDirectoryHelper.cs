using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type declaring one self-typed static field, never assigned.
	/// </summary>
	internal sealed class ActivityTypeDirectoryHelper
	{
		internal static readonly ActivityTypeDirectoryHelper logLength;
	}
}
