using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding one static field of its own type, left null.
	/// </summary>
	internal sealed class ActivatorConverterProjectContext
	{
		protected internal static readonly ActivatorConverterProjectContext logLength;
	}
}
