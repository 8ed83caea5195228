using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose sole self-typed static field nothing ever assigns.
	/// </summary>
	internal sealed class ActivatorQueueProjectContext
	{
		internal static readonly ActivatorQueueProjectContext logLength;
	}
}
