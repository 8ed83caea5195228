using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with one static readonly field of its type, unset.
	/// </summary>
	internal sealed class ActivitySettingsDirectoryHelper
	{
		protected internal static readonly ActivitySettingsDirectoryHelper logLength;
	}
}
