using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed type with a single static readonly field of its type.
	/// </summary>
	internal sealed class AddinContextDirectoryHelper
	{
		protected internal static readonly AddinContextDirectoryHelper logLength;
	}
}
