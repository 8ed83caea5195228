using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class declaring a single self-typed static readonly field, never set.
	/// </summary>
	internal sealed class ActionSerializerProjectContext
	{
		protected internal static readonly ActionSerializerProjectContext logLength;
	}
}
