using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares one sealed class with a lone null static field of its type.
	/// </summary>
	internal sealed class ActivatorContextProjectContext
	{
		internal static readonly ActivatorContextProjectContext logLength;
	}
}
