using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with a single static field of its own type, null.
	/// </summary>
	internal sealed class ActivatorSiteDirectoryHelper
	{
		protected internal static readonly ActivatorSiteDirectoryHelper logLength;
	}
}
