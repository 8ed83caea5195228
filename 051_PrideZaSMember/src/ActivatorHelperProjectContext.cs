using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose only member is a self-typed static field, unassigned.
	/// </summary>
	internal sealed class ActivatorHelperProjectContext
	{
		internal static readonly ActivatorHelperProjectContext logLength;
	}
}
