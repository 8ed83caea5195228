using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with a single static readonly field of its class, null.
	/// </summary>
	internal sealed class ActivityTableProjectContext
	{
		internal static readonly ActivityTableProjectContext logLength;
	}
}
