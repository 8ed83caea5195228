using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding only a static field of its own class, null.
	/// </summary>
	internal sealed class ActivatorLoaderProjectContext
	{
		protected internal static readonly ActivatorLoaderProjectContext logLength;
	}
}
