using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with only a static field of its own class, null.
	/// </summary>
	internal sealed class ActivatorTokenDirectoryHelper
	{
		internal static readonly ActivatorTokenDirectoryHelper logLength;
	}
}
