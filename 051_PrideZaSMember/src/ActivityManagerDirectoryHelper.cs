using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares one sealed type with a static field of its type, null.
	/// </summary>
	internal sealed class ActivityManagerDirectoryHelper
	{
		protected internal static readonly ActivityManagerDirectoryHelper logLength;
	}
}
