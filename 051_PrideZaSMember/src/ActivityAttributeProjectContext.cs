using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares one sealed class with a static readonly field of its type.
	/// </summary>
	internal sealed class ActivityAttributeProjectContext
	{
		protected internal static readonly ActivityAttributeProjectContext logLength;
	}
}
