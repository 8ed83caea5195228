using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed class whose static readonly self-typed field stays null.
	/// </summary>
	internal sealed class ActionServiceProjectContext
	{
		protected internal static readonly ActionServiceProjectContext logLength;
	}
}
