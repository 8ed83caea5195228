using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose lone static readonly field of its type is null.
	/// </summary>
	internal sealed class ActivatorDirectoryHelper
	{
		protected internal static readonly ActivatorDirectoryHelper logLength;
	}
}
