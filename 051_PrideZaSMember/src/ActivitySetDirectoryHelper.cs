using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type holding a lone static readonly field of its own type.
	/// </summary>
	internal sealed class ActivitySetDirectoryHelper
	{
		internal static readonly ActivitySetDirectoryHelper logLength;
	}
}
