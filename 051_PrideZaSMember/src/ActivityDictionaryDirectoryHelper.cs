using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with a lone static readonly field of its own class.
	/// </summary>
	internal sealed class ActivityDictionaryDirectoryHelper
	{
		protected internal static readonly ActivityDictionaryDirectoryHelper logLength;
	}
}
