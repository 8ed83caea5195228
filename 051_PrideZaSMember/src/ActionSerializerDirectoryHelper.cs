using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class holding a lone static field of its type, null.
	/// </summary>
	internal sealed class ActionSerializerDirectoryHelper
	{
		protected internal static readonly ActionSerializerDirectoryHelper logLength;
	}
}
