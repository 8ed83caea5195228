using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding a single unassigned self-typed static field.
	/// </summary>
	internal sealed class ActivityLoaderProjectContext
	{
		protected internal static readonly ActivityLoaderProjectContext logLength;
	}
}
