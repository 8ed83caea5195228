using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class with a lone static readonly field of its class.
	/// </summary>
	internal sealed class ActivityListDirectoryHelper
	{
		protected internal static readonly ActivityListDirectoryHelper logLength;
	}
}
