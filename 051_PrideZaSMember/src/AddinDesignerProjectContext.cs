using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type whose sole self-typed static field has no initializer.
	/// </summary>
	internal sealed class AddinDesignerProjectContext
	{
		protected internal static readonly AddinDesignerProjectContext logLength;
	}
}
