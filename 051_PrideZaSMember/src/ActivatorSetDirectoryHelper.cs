using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding only a static field of its own class, unset.
	/// </summary>
	internal sealed class ActivatorSetDirectoryHelper
	{
		internal static readonly ActivatorSetDirectoryHelper logLength;
	}
}
