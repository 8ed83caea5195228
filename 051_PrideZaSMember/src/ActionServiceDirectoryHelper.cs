using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with only a static field of its own class, null.
	/// </summary>
	internal sealed class ActionServiceDirectoryHelper
	{
		internal static readonly ActionServiceDirectoryHelper logLength;
	}
}
