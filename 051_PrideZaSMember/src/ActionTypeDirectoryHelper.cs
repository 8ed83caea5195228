using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed type holding one null static field of its type.
	/// </summary>
	internal sealed class ActionTypeDirectoryHelper
	{
		protected internal static readonly ActionTypeDirectoryHelper logLength;
	}
}
