using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type whose only member is a null self-typed static field.
	/// </summary>
	internal sealed class ActionTableDirectoryHelper
	{
		protected internal static readonly ActionTableDirectoryHelper logLength;
	}
}
