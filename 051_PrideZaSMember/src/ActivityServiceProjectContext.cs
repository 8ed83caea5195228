using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with only a self-typed static field that stays null.
	/// </summary>
	internal sealed class ActivityServiceProjectContext
	{
		internal static readonly ActivityServiceProjectContext logLength;
	}
}
