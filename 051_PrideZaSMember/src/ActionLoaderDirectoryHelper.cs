/*
 * Sealed class with only a static field of its own type, left null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionLoaderDirectoryHelper
	{
		internal static readonly ActionLoaderDirectoryHelper logLength;
	}
}
