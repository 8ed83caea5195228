using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class holding a static field of its own type, unset.
	/// </summary>
	internal sealed class ActivityStreamProjectContext
	{
		protected internal static readonly ActivityStreamProjectContext logLength;
	}
}
