using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed type holding a lone static readonly field of its type, null.
	/// </summary>
	internal sealed class AddinEventArgsProjectContext
	{
		internal static readonly AddinEventArgsProjectContext logLength;
	}
}
