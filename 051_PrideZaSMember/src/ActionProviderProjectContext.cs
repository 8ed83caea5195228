/*
 * One sealed type with a lone static readonly field of its own class.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionProviderProjectContext
	{
		internal static readonly ActionProviderProjectContext logLength;
	}
}
