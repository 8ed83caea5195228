using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with one static readonly field of its own type, unset.
	/// </summary>
	internal sealed class ActivatorDictionaryDirectoryHelper
	{
		protected internal static readonly ActivatorDictionaryDirectoryHelper logLength;
	}
}
