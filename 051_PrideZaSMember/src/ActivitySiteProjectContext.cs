using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed type with a lone self-typed static readonly field.
	/// </summary>
	internal sealed class ActivitySiteProjectContext
	{
		protected internal static readonly ActivitySiteProjectContext logLength;
	}
}
