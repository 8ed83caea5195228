using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed type with one unassigned self-typed static field.
	/// </summary>
	internal sealed class ActivatorEditorDirectoryHelper
	{
		protected internal static readonly ActivatorEditorDirectoryHelper logLength;
	}
}
