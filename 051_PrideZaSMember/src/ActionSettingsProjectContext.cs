using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class whose sole field is static, self-typed and null.
	/// </summary>
	internal sealed class ActionSettingsProjectContext
	{
		protected internal static readonly ActionSettingsProjectContext logLength;
	}
}
