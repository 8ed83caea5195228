using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose static readonly self-typed field has no initializer.
	/// </summary>
	internal sealed class ActivatorContextDirectoryHelper
	{
		internal static readonly ActivatorContextDirectoryHelper logLength;
	}
}
