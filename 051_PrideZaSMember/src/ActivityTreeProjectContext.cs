using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with only a static readonly field of its own type.
	/// </summary>
	internal sealed class ActivityTreeProjectContext
	{
		internal static readonly ActivityTreeProjectContext logLength;
	}
}
