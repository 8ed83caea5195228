using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed type with one null static readonly field of its type.
	/// </summary>
	internal sealed class ActivatorLoaderDirectoryHelper
	{
		protected internal static readonly ActivatorLoaderDirectoryHelper logLength;
	}
}
