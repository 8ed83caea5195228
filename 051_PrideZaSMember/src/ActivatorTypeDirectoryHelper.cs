using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type holding a lone null static field of its type.
	/// </summary>
	internal sealed class ActivatorTypeDirectoryHelper
	{
		protected internal static readonly ActivatorTypeDirectoryHelper logLength;
	}
}
