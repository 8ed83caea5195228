/*
 * Sealed class whose only field is a static self-typed one without value.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	internal sealed class ActionProviderDirectoryHelper
	{
		internal static readonly ActionProviderDirectoryHelper logLength;
	}
}
