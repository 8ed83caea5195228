using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with only a static readonly self-typed field, null.
	/// </summary>
	internal sealed class ActivityStackProjectContext
	{
		internal static readonly ActivityStackProjectContext logLength;
	}
}
