/*
 * Sealed class holding only a self-typed static readonly field with no value.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionHelperDirectoryHelper
	{
		protected internal static readonly ActionHelperDirectoryHelper logLength;
	}
}
