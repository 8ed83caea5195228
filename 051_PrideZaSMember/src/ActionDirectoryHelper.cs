/*
 * One sealed class whose static readonly self-typed field stays at null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionDirectoryHelper
	{
		protected internal static readonly ActionDirectoryHelper logLength;
	}
}
