using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with one static readonly self-typed field and no initializer.
	/// </summary>
	internal sealed class ActivatorTreeProjectContext
	{
		internal static readonly ActivatorTreeProjectContext logLength;
	}
}
