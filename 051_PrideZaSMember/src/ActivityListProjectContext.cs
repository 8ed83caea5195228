using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose sole member is a null static self-typed field.
	/// </summary>
	internal sealed class ActivityListProjectContext
	{
		protected internal static readonly ActivityListProjectContext logLength;
	}
}
