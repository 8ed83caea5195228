using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type declaring only a static self-typed field that stays null.
	/// </summary>
	internal sealed class ActivatorDictionaryProjectContext
	{
		protected internal static readonly ActivatorDictionaryProjectContext logLength;
	}
}
