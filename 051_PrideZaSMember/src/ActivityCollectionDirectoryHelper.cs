using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with a single self-typed static field that stays null.
	/// </summary>
	internal sealed class ActivityCollectionDirectoryHelper
	{
		internal static readonly ActivityCollectionDirectoryHelper logLength;
	}
}
