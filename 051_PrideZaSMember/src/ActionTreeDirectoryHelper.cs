using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with one static readonly field of its own class, null.
	/// </summary>
	internal sealed class ActionTreeDirectoryHelper
	{
		protected internal static readonly ActionTreeDirectoryHelper logLength;
	}
}
