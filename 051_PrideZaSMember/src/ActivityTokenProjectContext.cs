using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares one sealed type holding a null static field of its type.
	/// </summary>
	internal sealed class ActivityTokenProjectContext
	{
		protected internal static readonly ActivityTokenProjectContext logLength;
	}
}
