using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with one static readonly field of its own type, unset.
	/// </summary>
	internal sealed class ActivityHelperDirectoryHelper
	{
		internal static readonly ActivityHelperDirectoryHelper logLength;
	}
}
