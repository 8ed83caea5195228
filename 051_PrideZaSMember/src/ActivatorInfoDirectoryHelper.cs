using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares one sealed class holding a null static readonly field of its type.
	/// </summary>
	internal sealed class ActivatorInfoDirectoryHelper
	{
		internal static readonly ActivatorInfoDirectoryHelper logLength;
	}
}
