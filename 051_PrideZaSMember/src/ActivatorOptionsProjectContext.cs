using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class whose only static field of its type stays null.
	/// </summary>
	internal sealed class ActivatorOptionsProjectContext
	{
		protected internal static readonly ActivatorOptionsProjectContext logLength;
	}
}
