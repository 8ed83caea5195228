/*
 * Declares a sealed class whose lone static readonly field remains null.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionInfoDirectoryHelper
	{
		protected internal static readonly ActionInfoDirectoryHelper logLength;
	}
}
