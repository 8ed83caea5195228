using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class declaring a single null self-typed static field.
	/// </summary>
	internal sealed class ActivitySetProjectContext
	{
		internal static readonly ActivitySetProjectContext logLength;
	}
}
