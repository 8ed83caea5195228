using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type holding one unassigned static field of its own type.
	/// </summary>
	internal sealed class ActivatorProviderDirectoryHelper
	{
		internal static readonly ActivatorProviderDirectoryHelper logLength;
	}
}
