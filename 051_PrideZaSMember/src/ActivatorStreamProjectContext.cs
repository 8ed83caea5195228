using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type whose sole member is a self-typed static field, null.
	/// </summary>
	internal sealed class ActivatorStreamProjectContext
	{
		protected internal static readonly ActivatorStreamProjectContext logLength;
	}
}
