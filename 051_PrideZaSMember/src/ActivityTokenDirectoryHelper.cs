using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose lone self-typed static field has no initializer.
	/// </summary>
	internal sealed class ActivityTokenDirectoryHelper
	{
		protected internal static readonly ActivityTokenDirectoryHelper logLength;
	}
}
