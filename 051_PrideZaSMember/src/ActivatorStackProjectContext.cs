using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with one unassigned static readonly field of its type.
	/// </summary>
	internal sealed class ActivatorStackProjectContext
	{
		internal static readonly ActivatorStackProjectContext logLength;
	}
}
