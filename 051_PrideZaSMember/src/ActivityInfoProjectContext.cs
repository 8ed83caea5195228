using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type holding only an unassigned static field of its class.
	/// </summary>
	internal sealed class ActivityInfoProjectContext
	{
		internal static readonly ActivityInfoProjectContext logLength;
	}
}
