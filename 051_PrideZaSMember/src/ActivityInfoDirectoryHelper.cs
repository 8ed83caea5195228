using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class declaring a lone self-typed static readonly field, null.
	/// </summary>
	internal sealed class ActivityInfoDirectoryHelper
	{
		protected internal static readonly ActivityInfoDirectoryHelper logLength;
	}
}
