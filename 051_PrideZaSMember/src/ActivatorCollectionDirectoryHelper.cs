using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding only an unassigned static readonly field of its type.
	/// </summary>
	internal sealed class ActivatorCollectionDirectoryHelper
	{
		protected internal static readonly ActivatorCollectionDirectoryHelper logLength;
	}
}
