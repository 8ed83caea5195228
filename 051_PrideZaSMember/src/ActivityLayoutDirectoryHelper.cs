using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with only a static readonly field of its type, null.
	/// </summary>
	internal sealed class ActivityLayoutDirectoryHelper
	{
		internal static readonly ActivityLayoutDirectoryHelper logLength;
	}
}
