using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with one static readonly self-typed field, left null.
	/// </summary>
	internal sealed class ActivityEditorProjectContext
	{
		internal static readonly ActivityEditorProjectContext logLength;
	}
}
