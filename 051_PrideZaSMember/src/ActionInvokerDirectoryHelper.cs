/*
 * Sealed type whose only member is a null static field of its own type.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionInvokerDirectoryHelper
	{
		protected internal static readonly ActionInvokerDirectoryHelper logLength;
	}
}
