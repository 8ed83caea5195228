using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type whose only field is static, readonly, self-typed and unset.
	/// </summary>
	internal sealed class ActivityOptionsDirectoryHelper
	{
		protected internal static readonly ActivityOptionsDirectoryHelper logLength;
	}
}
