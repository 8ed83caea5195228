using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type whose only member is a static self-typed field, null.
	/// </summary>
	internal sealed class ActivitySettingsProjectContext
	{
		internal static readonly ActivitySettingsProjectContext logLength;
	}
}
