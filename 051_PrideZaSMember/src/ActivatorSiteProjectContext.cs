using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type holding only a self-typed static readonly field, left unset.
	/// </summary>
	internal sealed class ActivatorSiteProjectContext
	{
		protected internal static readonly ActivatorSiteProjectContext logLength;
	}
}
