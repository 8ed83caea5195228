using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with one static readonly field of its own type, null.
	/// </summary>
	internal sealed class ActionScopeDirectoryHelper
	{
		protected internal static readonly ActionScopeDirectoryHelper logLength;
	}
}
