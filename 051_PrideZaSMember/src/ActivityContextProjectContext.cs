using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed type whose lone static readonly self-typed field is null.
	/// </summary>
	internal sealed class ActivityContextProjectContext
	{
		internal static readonly ActivityContextProjectContext logLength;
	}
}
