using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose lone static field of its type is never assigned.
	/// </summary>
	internal sealed class ActivatorSettingsDirectoryHelper
	{
		internal static readonly ActivatorSettingsDirectoryHelper logLength;
	}
}
