using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares one sealed type with a static readonly field of its class.
	/// </summary>
	internal sealed class ActivityFactoryDirectoryHelper
	{
		protected internal static readonly ActivityFactoryDirectoryHelper logLength;
	}
}
