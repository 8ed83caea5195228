using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose lone self-typed static readonly field stays null.
	/// </summary>
	internal sealed class AddinEditorDirectoryHelper
	{
		protected internal static readonly AddinEditorDirectoryHelper logLength;
	}
}
