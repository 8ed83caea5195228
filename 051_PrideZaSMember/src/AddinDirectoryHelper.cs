using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares one sealed type with only a static field of its class.
	/// </summary>
	internal sealed class AddinDirectoryHelper
	{
		internal static readonly AddinDirectoryHelper logLength;
	}
}
