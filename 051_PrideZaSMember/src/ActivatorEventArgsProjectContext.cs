using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class whose sole static field of its type is never set.
	/// </summary>
	internal sealed class ActivatorEventArgsProjectContext
	{
		internal static readonly ActivatorEventArgsProjectContext logLength;
	}
}
