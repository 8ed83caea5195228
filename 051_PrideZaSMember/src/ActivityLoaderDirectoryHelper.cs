using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type declaring one static readonly field of its own type.
	/// </summary>
	internal sealed class ActivityLoaderDirectoryHelper
	{
		protected internal static readonly ActivityLoaderDirectoryHelper logLength;
	}
}
