/*
 * Sealed class with a single self-typed static field that stays null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionQueueDirectoryHelper
	{
		protected internal static readonly ActionQueueDirectoryHelper logLength;
	}
}
