using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with one static field of its own type, no initializer.
	/// </summary>
	internal sealed class ActivityInvokerDirectoryHelper
	{
		protected internal static readonly ActivityInvokerDirectoryHelper logLength;
	}
}
