using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class holding a lone static field of its own class.
	/// </summary>
	internal sealed class ActivityOptionsProjectContext
	{
		protected internal static readonly ActivityOptionsProjectContext logLength;
	}
}
