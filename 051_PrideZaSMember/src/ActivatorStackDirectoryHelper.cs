using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class declaring a static field of its class, null.
	/// </summary>
	internal sealed class ActivatorStackDirectoryHelper
	{
		protected internal static readonly ActivatorStackDirectoryHelper logLength;
	}
}
