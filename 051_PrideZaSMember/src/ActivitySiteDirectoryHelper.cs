using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding one static field of its own class, left null.
	/// </summary>
	internal sealed class ActivitySiteDirectoryHelper
	{
		protected internal static readonly ActivitySiteDirectoryHelper logLength;
	}
}
