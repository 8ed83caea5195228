/*
 * Sealed class with one static readonly field of its own type, left null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionDictionaryDirectoryHelper
	{
		internal static readonly ActionDictionaryDirectoryHelper logLength;
	}
}
