using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type holding only a static field of its own class, unset.
	/// </summary>
	internal sealed class AddinConverterDirectoryHelper
	{
		protected internal static readonly AddinConverterDirectoryHelper logLength;
	}
}
