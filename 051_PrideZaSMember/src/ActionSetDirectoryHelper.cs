using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with one unassigned static field of its own type.
	/// </summary>
	internal sealed class ActionSetDirectoryHelper
	{
		internal static readonly ActionSetDirectoryHelper logLength;
	}
}
