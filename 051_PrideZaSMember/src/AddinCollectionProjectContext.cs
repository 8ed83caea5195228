using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose only member is an unassigned self-typed static field.
	/// </summary>
	internal sealed class AddinCollectionProjectContext
	{
		protected internal static readonly AddinCollectionProjectContext logLength;
	}
}
