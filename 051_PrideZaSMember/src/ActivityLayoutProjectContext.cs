using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type holding one self-typed static field, never assigned.
	/// </summary>
	internal sealed class ActivityLayoutProjectContext
	{
		protected internal static readonly ActivityLayoutProjectContext logLength;
	}
}
