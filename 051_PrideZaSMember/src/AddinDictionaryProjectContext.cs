using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding one null static readonly field of its own type.
	/// </summary>
	internal sealed class AddinDictionaryProjectContext
	{
		protected internal static readonly AddinDictionaryProjectContext logLength;
	}
}
