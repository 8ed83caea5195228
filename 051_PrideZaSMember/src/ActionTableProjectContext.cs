using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class with a static readonly field of its own type, unset.
	/// </summary>
	internal sealed class ActionTableProjectContext
	{
		internal static readonly ActionTableProjectContext logLength;
	}
}
