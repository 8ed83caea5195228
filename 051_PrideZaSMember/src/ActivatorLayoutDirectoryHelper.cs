using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed type whose lone static field of its own type stays null.
	/// </summary>
	internal sealed class ActivatorLayoutDirectoryHelper
	{
		internal static readonly ActivatorLayoutDirectoryHelper logLength;
	}
}
