/*
 * One sealed type holding a null static readonly field of its own class.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionConverterDirectoryHelper
	{
		internal static readonly ActionConverterDirectoryHelper logLength;
	}
}
