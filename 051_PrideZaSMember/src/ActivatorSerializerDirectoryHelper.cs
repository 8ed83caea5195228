using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type whose only member is an unassigned self-typed static field.
	/// </summary>
	internal sealed class ActivatorSerializerDirectoryHelper
	{
		internal static readonly ActivatorSerializerDirectoryHelper logLength;
	}
}
