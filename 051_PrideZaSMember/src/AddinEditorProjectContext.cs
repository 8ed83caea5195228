using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with one static field of its own type, never set.
	/// </summary>
	internal sealed class AddinEditorProjectContext
	{
		internal static readonly AddinEditorProjectContext logLength;
	}
}
