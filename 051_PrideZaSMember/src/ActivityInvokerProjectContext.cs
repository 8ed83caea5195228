using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed type whose single self-typed static field stays null.
	/// </summary>
	internal sealed class ActivityInvokerProjectContext
	{
		internal static readonly ActivityInvokerProjectContext logLength;
	}
}
