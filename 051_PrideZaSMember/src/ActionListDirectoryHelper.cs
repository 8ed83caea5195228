/*
 * Sealed class whose single static field of its own type stays null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionListDirectoryHelper
	{
		internal static readonly ActionListDirectoryHelper logLength;
	}
}
