using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed type with one static self-typed field, never set.
	/// </summary>
	internal sealed class ActivatorTableProjectContext
	{
		protected internal static readonly ActivatorTableProjectContext logLength;
	}
}
