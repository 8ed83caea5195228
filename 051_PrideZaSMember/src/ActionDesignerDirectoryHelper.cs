/*
 * Sealed type whose only member is a self-typed static field that is always null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionDesignerDirectoryHelper
	{
		protected internal static readonly ActionDesignerDirectoryHelper logLength;
	}
}
