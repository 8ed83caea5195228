using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with only a static field of its own type, left null.
	/// </summary>
	internal sealed class ActivityProviderDirectoryHelper
	{
		protected internal static readonly ActivityProviderDirectoryHelper logLength;
	}
}
