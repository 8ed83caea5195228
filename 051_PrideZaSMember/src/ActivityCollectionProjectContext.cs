using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class holding only a static field of its own class, unset.
	/// </summary>
	internal sealed class ActivityCollectionProjectContext
	{
		protected internal static readonly ActivityCollectionProjectContext logLength;
	}
}
