using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class declaring a single static readonly self-typed field, null.
	/// </summary>
	internal sealed class ActivityProjectContext
	{
		internal static readonly ActivityProjectContext logLength;
	}
}
