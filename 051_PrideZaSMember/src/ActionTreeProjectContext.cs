using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose single self-typed static field nothing ever assigns.
	/// </summary>
	internal sealed class ActionTreeProjectContext
	{
		protected internal static readonly ActionTreeProjectContext logLength;
	}
}
