using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class with a single self-typed static field and no value.
	/// </summary>
	internal sealed class ActivatorAttributeProjectContext
	{
		internal static readonly ActivatorAttributeProjectContext logLength;
	}
}
