using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class declaring one self-typed static field that stays null.
	/// </summary>
	internal sealed class ActivityTableDirectoryHelper
	{
		internal static readonly ActivityTableDirectoryHelper logLength;
	}
}
