using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares one sealed type with a null static readonly self-typed field.
	/// </summary>
	internal sealed class ActivatorSettingsProjectContext
	{
		protected internal static readonly ActivatorSettingsProjectContext logLength;
	}
}
