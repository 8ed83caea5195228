using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding a lone static readonly field of its own type.
	/// </summary>
	internal sealed class ActivatorTableDirectoryHelper
	{
		protected internal static readonly ActivatorTableDirectoryHelper logLength;
	}
}
