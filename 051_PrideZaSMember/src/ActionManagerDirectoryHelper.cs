/*
 * One sealed class whose sole member is a null self-typed static field.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionManagerDirectoryHelper
	{
		protected internal static readonly ActionManagerDirectoryHelper logLength;
	}
}
