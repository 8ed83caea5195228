using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with a lone static field of its own class, unassigned.
	/// </summary>
	internal sealed class ActivityResolverDirectoryHelper
	{
		protected internal static readonly ActivityResolverDirectoryHelper logLength;
	}
}
