using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed type declaring only a static field of its own type, null.
	/// </summary>
	internal sealed class ActivityEventArgsDirectoryHelper
	{
		protected internal static readonly ActivityEventArgsDirectoryHelper logLength;
	}
}
