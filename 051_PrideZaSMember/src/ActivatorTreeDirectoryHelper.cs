using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class whose static field of its own type stays null.
	/// </summary>
	internal sealed class ActivatorTreeDirectoryHelper
	{
		internal static readonly ActivatorTreeDirectoryHelper logLength;
	}
}
