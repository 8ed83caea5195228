using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding a lone static readonly self-typed field, left null.
	/// </summary>
	internal sealed class AddinAttributeDirectoryHelper
	{
		protected internal static readonly AddinAttributeDirectoryHelper logLength;
	}
}
