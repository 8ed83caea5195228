using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares one sealed type with an unassigned static field of its class.
	/// </summary>
	internal sealed class ActivityServiceDirectoryHelper
	{
		internal static readonly ActivityServiceDirectoryHelper logLength;
	}
}
