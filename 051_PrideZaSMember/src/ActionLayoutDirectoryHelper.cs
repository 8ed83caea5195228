/*
 * Sealed class declaring one static readonly field of its own type, null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionLayoutDirectoryHelper
	{
		protected internal static readonly ActionLayoutDirectoryHelper logLength;
	}
}
