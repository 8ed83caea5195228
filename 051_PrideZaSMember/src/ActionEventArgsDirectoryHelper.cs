/*
 * Declares one sealed type holding a never-set static field of its own type.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionEventArgsDirectoryHelper
	{
		protected internal static readonly ActionEventArgsDirectoryHelper logLength;
	}
}
