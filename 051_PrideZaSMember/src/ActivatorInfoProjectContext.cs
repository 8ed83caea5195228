using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with one static field of its own class and no value.
	/// </summary>
	internal sealed class ActivatorInfoProjectContext
	{
		internal static readonly ActivatorInfoProjectContext logLength;
	}
}
