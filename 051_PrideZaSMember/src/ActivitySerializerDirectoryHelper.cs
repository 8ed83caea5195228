using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type with one static field of its own type, null.
	/// </summary>
	internal sealed class ActivitySerializerDirectoryHelper
	{
		protected internal static readonly ActivitySerializerDirectoryHelper logLength;
	}
}
