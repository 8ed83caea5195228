/*
 * Sealed type whose only content is a never-assigned static field of its own type.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionContextDirectoryHelper
	{
		protected internal static readonly ActionContextDirectoryHelper logLength;
	}
}
