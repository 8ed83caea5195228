using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class whose only static field of its type is null.
	/// </summary>
	internal sealed class ActivityHelperProjectContext
	{
		internal static readonly ActivityHelperProjectContext logLength;
	}
}
