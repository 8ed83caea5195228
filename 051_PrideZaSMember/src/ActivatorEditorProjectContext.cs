using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with a single static field of its own class, null.
	/// </summary>
	internal sealed class ActivatorEditorProjectContext
	{
		protected internal static readonly ActivatorEditorProjectContext logLength;
	}
}
