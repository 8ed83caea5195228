using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed class holding one null static field of its type.
	/// </summary>
	internal sealed class ActivatorSerializerProjectContext
	{
		protected internal static readonly ActivatorSerializerProjectContext logLength;
	}
}
