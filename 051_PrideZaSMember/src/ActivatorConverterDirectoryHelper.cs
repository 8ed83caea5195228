using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with only a self-typed static readonly field, never set.
	/// </summary>
	internal sealed class ActivatorConverterDirectoryHelper
	{
		protected internal static readonly ActivatorConverterDirectoryHelper logLength;
	}
}
