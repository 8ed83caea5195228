using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose lone self-typed static field nothing ever sets.
	/// </summary>
	internal sealed class ActivityEventArgsProjectContext
	{
		protected internal static readonly ActivityEventArgsProjectContext logLength;
	}
}
