/*
 * Sealed class declaring only a null static field of its own type.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionEditorDirectoryHelper
	{
		internal static readonly ActionEditorDirectoryHelper logLength;
	}
}
