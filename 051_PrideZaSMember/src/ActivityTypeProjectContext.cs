using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class whose single static field of its class stays null.
	/// </summary>
	internal sealed class ActivityTypeProjectContext
	{
		internal static readonly ActivityTypeProjectContext logLength;
	}
}
