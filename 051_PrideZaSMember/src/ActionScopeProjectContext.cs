using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type whose only member is a self-typed static field left unassigned.
	/// </summary>
	internal sealed class ActionScopeProjectContext
	{
		internal static readonly ActionScopeProjectContext logLength;
	}
}
