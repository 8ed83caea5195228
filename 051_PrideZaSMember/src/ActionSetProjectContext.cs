using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type holding a single static readonly self-typed field, left null.
	/// </summary>
	internal sealed class ActionSetProjectContext
	{
		internal static readonly ActionSetProjectContext logLength;
	}
}
