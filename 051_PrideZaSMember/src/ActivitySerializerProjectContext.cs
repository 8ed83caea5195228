using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose sole member is a self-typed static readonly field.
	/// </summary>
	internal sealed class ActivitySerializerProjectContext
	{
		protected internal static readonly ActivitySerializerProjectContext logLength;
	}
}
