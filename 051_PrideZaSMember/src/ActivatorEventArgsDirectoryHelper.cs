using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type holding only a self-typed static readonly field, left null.
	/// </summary>
	internal sealed class ActivatorEventArgsDirectoryHelper
	{
		protected internal static readonly ActivatorEventArgsDirectoryHelper logLength;
	}
}
