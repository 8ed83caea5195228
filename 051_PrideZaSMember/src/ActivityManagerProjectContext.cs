using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with one self-typed static readonly field that stays null.
	/// </summary>
	internal sealed class ActivityManagerProjectContext
	{
		internal static readonly ActivityManagerProjectContext logLength;
	}
}
