using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed type holding a null static readonly field of its type.
	/// </summary>
	internal sealed class ActivityQueueProjectContext
	{
		internal static readonly ActivityQueueProjectContext logLength;
	}
}
