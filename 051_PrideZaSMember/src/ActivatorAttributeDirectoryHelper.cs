using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type whose sole member is a static field of its own type.
	/// </summary>
	internal sealed class ActivatorAttributeDirectoryHelper
	{
		protected internal static readonly ActivatorAttributeDirectoryHelper logLength;
	}
}
