/*
 * Sealed class whose sole member is a static field of its own type, null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionEventArgs
	{
		internal static readonly ActionEventArgs logLength;
	}
}
