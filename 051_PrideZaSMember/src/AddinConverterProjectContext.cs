using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class declaring a lone static readonly self-typed field, null.
	/// </summary>
	internal sealed class AddinConverterProjectContext
	{
		internal static readonly AddinConverterProjectContext logLength;
	}
}
