/*
 * Declares a sealed class whose sole static field stays null because nothing assigns it.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionContext
	{
		protected internal static readonly ActionContext logLength;
	}
}
