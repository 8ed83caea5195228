using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding a single self-typed static field that stays null.
	/// </summary>
	internal sealed class ActivityFactoryProjectContext
	{
		protected internal static readonly ActivityFactoryProjectContext logLength;
	}
}
