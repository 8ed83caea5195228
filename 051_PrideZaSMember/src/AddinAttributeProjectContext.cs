using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with one static field of its own type, null.
	/// </summary>
	internal sealed class AddinAttributeProjectContext
	{
		internal static readonly AddinAttributeProjectContext logLength;
	}
}
