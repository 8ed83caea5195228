using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with one self-typed static field that remains null.
	/// </summary>
	internal sealed class AddinContextProjectContext
	{
		internal static readonly AddinContextProjectContext logLength;
	}
}
