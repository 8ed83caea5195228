using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class declaring one static readonly self-typed field without initializer.
	/// </summary>
	internal sealed class ActivatorFactoryDirectoryHelper
	{
		protected internal static readonly ActivatorFactoryDirectoryHelper logLength;
	}
}
