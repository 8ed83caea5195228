/*
 * Sealed type with one self-typed static readonly field and no initializer.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionEditorProjectContext
	{
		protected internal static readonly ActionEditorProjectContext logLength;
	}
}
