using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares a sealed type holding one null self-typed static field.
	/// </summary>
	internal sealed class ActivityDesignerProjectContext
	{
		protected internal static readonly ActivityDesignerProjectContext logLength;
	}
}
