using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed type declaring only a self-typed static field, null.
	/// </summary>
	internal sealed class ActivatorScopeDirectoryHelper
	{
		protected internal static readonly ActivatorScopeDirectoryHelper logLength;
	}
}
