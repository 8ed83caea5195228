using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose single static field of its type nothing assigns.
	/// </summary>
	internal sealed class ActivityStackDirectoryHelper
	{
		protected internal static readonly ActivityStackDirectoryHelper logLength;
	}
}
