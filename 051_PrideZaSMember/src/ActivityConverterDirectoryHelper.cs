using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class declaring one static field of its own type, left null.
	/// </summary>
	internal sealed class ActivityConverterDirectoryHelper
	{
		internal static readonly ActivityConverterDirectoryHelper logLength;
	}
}
