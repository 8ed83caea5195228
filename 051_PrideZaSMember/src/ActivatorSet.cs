using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class whose single static readonly self-typed field stays null.
	/// </summary>
	internal sealed class ActivatorSet
	{
		internal static readonly ActivatorSet logLength;
	}
}
