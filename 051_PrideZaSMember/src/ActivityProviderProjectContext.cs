using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose one self-typed static field has no initializer.
	/// </summary>
	internal sealed class ActivityProviderProjectContext
	{
		protected internal static readonly ActivityProviderProjectContext logLength;
	}
}
