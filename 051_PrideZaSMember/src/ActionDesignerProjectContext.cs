/*
 * Declares a sealed class with a lone self-typed static readonly field.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionDesignerProjectContext
	{
		internal static readonly ActionDesignerProjectContext logLength;
	}
}
