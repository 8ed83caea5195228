using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding a single static readonly field of its type, null.
	/// </summary>
	internal sealed class ActionStreamProjectContext
	{
		protected internal static readonly ActionStreamProjectContext logLength;
	}
}
