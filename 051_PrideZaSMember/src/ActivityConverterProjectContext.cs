using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with only a self-typed static readonly field, never assigned.
	/// </summary>
	internal sealed class ActivityConverterProjectContext
	{
		protected internal static readonly ActivityConverterProjectContext logLength;
	}
}
