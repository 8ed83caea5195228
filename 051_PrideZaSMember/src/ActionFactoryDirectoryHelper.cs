/*
 * Sealed type whose only field is static, readonly, self-typed and unassigned.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionFactoryDirectoryHelper
	{
		internal static readonly ActionFactoryDirectoryHelper logLength;
	}
}
