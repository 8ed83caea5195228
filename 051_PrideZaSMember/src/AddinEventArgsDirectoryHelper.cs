using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class declaring a single self-typed static field, left null.
	/// </summary>
	internal sealed class AddinEventArgsDirectoryHelper
	{
		protected internal static readonly AddinEventArgsDirectoryHelper logLength;
	}
}
