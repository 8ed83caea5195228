using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class declaring only a self-typed static field that stays null.
	/// </summary>
	internal sealed class ActionTokenProjectContext
	{
		protected internal static readonly ActionTokenProjectContext logLength;
	}
}
