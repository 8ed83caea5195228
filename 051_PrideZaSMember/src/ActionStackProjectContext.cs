using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose lone static field of its own type remains null.
	/// </summary>
	internal sealed class ActionStackProjectContext
	{
		internal static readonly ActionStackProjectContext logLength;
	}
}
